using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.ResourceSerialization;
using System.Xml;
using System.Xml.Serialization;
namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// A serialization handler to read and write element values
    /// </summary>
    public class StringValueHandler : IXmlValueHandler
    {
        /// <summary>
        /// This is the name of the element this handler is for
        /// </summary>
        public string ElementName { get; set; }

        /// <summary>
        /// This is the namespace of the element this handler is for
        /// </summary>
        public string Namespace { get; set; }

        /// <summary>
        /// Write the given object to the XmlWriter
        /// </summary>
        /// <param name="writer">This is the XmlWriter to use</param>
        /// <param name="value">This is the value we are writing</param>
        /// <param name="namespaces">This is the namespaces in the document we are writing</param>
        public void WriteToXml(XmlWriter writer, object value, XmlSerializerNamespaces namespaces)
        {
            // A null value writes an empty element and reads back as an empty string, not null. A
            // value that is not a string makes the cast throw.
            writer.WriteStartElement(this.ElementName, this.Namespace);
            // Note: WriteString will encode it for us
            writer.WriteString((string)value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Read and return the object from the XmlReader
        /// </summary>
        /// <param name="reader">This is the XmlReader to use</param>
        /// <param name="namespaces">This is the namespaces in the document we are reading</param>
        /// <returns>The read value</returns>
        public object ReadFromXml(XmlReader reader, XmlSerializerNamespaces namespaces)
        {
            // Deal with calling ReadStartElement/ReadEndElement or our type handles
            // need to be written in pairs
            // Note: ReadString will decode it for us
            string readValue;
            // An empty element such as <name/> has no end tag, so ReadEndElement must not be
            // called. ReadStartElement alone moves the reader past it, and the value comes back as
            // an empty string.
            if (reader.IsEmptyElement)
            {
                readValue = string.Empty;
                reader.ReadStartElement();
            }
            else
            {
                // Both branches leave the reader just after this element, which is what callers
                // reading pairs of handlers rely on.
                reader.ReadStartElement();
                readValue = reader.ReadString();
                reader.ReadEndElement();
            }
            return readValue;
        }
    }
}
