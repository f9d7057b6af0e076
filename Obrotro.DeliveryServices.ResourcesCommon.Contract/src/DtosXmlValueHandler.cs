using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Serialization of List{T}
    /// </summary>
    /// <typeparam name="T">Is any type.
    /// </typeparam>
    public class DtosXmlValueHandler<T> : ResourceSerialization.IXmlValueHandler
    {
        /// <summary>
        /// The <see cref="XmlSerializer"/>.
        /// </summary>
        private readonly XmlSerializer serializer;

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <value>
        /// The name of the element.
        /// </value>
        public string ElementName { get; private set; }

        /// <summary>
        /// Gets the namespace.
        /// </summary>
        /// <value>
        /// The namespace.
        /// </value>
        public string Namespace { get; private set; }

        /// <summary>
        /// Gets the name of each element item in the list
        /// </summary>
        /// <value>
        /// The name of the item element.
        /// </value>
        public string ItemElementName { get; private set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="DtosXmlValueHandler{T}"/> class.
        /// </summary>
        /// <param name="nameSpace">The namespace.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="itemElementName">Name of the item element.</param>
        public DtosXmlValueHandler(string nameSpace, string elementName, string itemElementName)
        {
            Namespace = nameSpace;
            ElementName = elementName;
            ItemElementName = itemElementName;
            // The root override is the item name, not the list name, because each entry is
            // serialized on its own inside a wrapper written by hand.
            var rootAttr = new XmlRootAttribute(ItemElementName);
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
            // Anything that is not a List<T>, including other collection types, is treated as no
            // value.
            var list = value as List<T>;

            // A null or empty list writes nothing at all, not even an empty wrapper; reading then
            // sees no element for this value.
            if (list == null || list.Count == 0) { return; }

            // Wrapper element, e.g. a list of two items gives ElementName holding two
            // ItemElementName children.
            writer.WriteStartElement(ElementName, Namespace);
            foreach (T dto in list)
            {
                // Each item gets its own ItemElementName element in Namespace.
                serializer.Serialize(writer, dto, namespaces);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads from XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="namespaces">The namespaces.</param>
        /// <returns>The <see cref="object"/>.
        /// </returns>
        public object ReadFromXml(XmlReader reader, XmlSerializerNamespaces namespaces)
        {
            // Must be read before ReadStartElement, which moves the reader and changes what
            // IsEmptyElement reports.
            bool isEmptyElement = reader.IsEmptyElement;

            // An empty list, never null, is returned for an empty wrapper element.
            var dtoList = new List<T>();
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Stops at the first non-element node, such as the wrapper's end tag; text or
                // comments between items also end the loop.
                while (reader.NodeType == XmlNodeType.Element)
                {
                    // Each Deserialize call consumes one item element and leaves the reader on the
                    // node after it.
                    dtoList.Add((T)serializer.Deserialize(reader));
                }
                // Only a non-empty wrapper has an end tag to consume; calling this after <name/>
                // would throw.
                reader.ReadEndElement();
            }
            return dtoList;
        }
    }
}
