using System.Xml;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.ResourceSerialization
{
    /// <summary>
    /// Writes one value of a resource as an XML element and reads it back.
    /// </summary>
    public interface IXmlValueHandler
    {
        /// <summary>
        /// Writes the value at the writer's position.
        /// </summary>
        void WriteToXml(XmlWriter writer, object value, XmlSerializerNamespaces namespaces);

        /// <summary>
        /// Reads the value from the element at the reader's position and leaves the reader after
        /// it.
        /// </summary>
        object ReadFromXml(XmlReader reader, XmlSerializerNamespaces namespaces);
    }
}
