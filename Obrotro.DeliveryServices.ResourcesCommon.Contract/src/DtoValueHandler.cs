using System;
using System.Xml;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// The DTO value handler.
    /// </summary>
    /// <typeparam name="T">Is any type.
    /// </typeparam>
    public class DtoValueHandler<T> : ResourceSerialization.IXmlValueHandler
    {
        /// <summary>
        /// The <see cref="XmlSerializer"/>.
        /// </summary>
        private readonly XmlSerializer serializer;

        /// <summary>
        /// Gets the namespace.
        /// </summary>
        /// <value>
        /// The namespace.
        /// </value>
        public string Namespace { get; private set; }

        /// <summary>
        /// Gets the element name.
        /// </summary>
        /// <value>
        /// The element name.
        /// </value>
        public string ElementName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DtoValueHandler{T}"/> class.
        /// </summary>
        /// <param name="nameSpace">The namespace.</param>
        /// <param name="elementName">Name of the element in resource XML.</param>
        public DtoValueHandler(string nameSpace, string elementName)
        {
            // Both names are stored before the serializer is built, because it is created from
            // them.
            Namespace = nameSpace;
            ElementName = elementName;
            // Overrides any XmlRoot on T so the object is read and written under this element
            // name.
            var rootAttr = new XmlRootAttribute(ElementName);
            // One serializer per handler; building XmlSerializer with a root override is costly,
            // so handlers should be made once and reused.
            serializer = new XmlSerializer(typeof(T), null, new Type[0], rootAttr, Namespace);
        }

        /// <summary>
        /// Writes to XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="namespaces">The namespaces.</param>
        public void WriteToXml(XmlWriter writer, object value, XmlSerializerNamespaces namespaces)
        {
            // Writes the whole value as one element named ElementName in Namespace; the caller
            // supplies the prefixes.
            serializer.Serialize(writer, value, namespaces);
        }

        /// <summary>
        /// Reads from XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="namespaces">The namespaces.</param>
        /// <returns>The <see cref="object"/></returns>.
        public object ReadFromXml(XmlReader reader, XmlSerializerNamespaces namespaces)
        {
            // An empty element such as <name/> carries no content, so the reader is moved past it
            // instead of handing it to the serializer.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                // Gives null for reference types and the zero value for value types.
                return default(T);
            }
            // Expects the reader on the start of an element matching ElementName and Namespace;
            // otherwise Deserialize throws.
            return serializer.Deserialize(reader);
        }
    }
}
