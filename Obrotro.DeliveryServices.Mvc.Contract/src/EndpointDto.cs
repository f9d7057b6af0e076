/*
 * A data object for one endpoint that XmlSerializer reads and writes as an "endpoint" element: the
 * id as an attribute, then url and a capabilities list. Clone gives a copy that does not share
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.Mvc.Contract
{
    [Serializable]
    [XmlRoot(ElementName = RootElement, Namespace = EndpointsDto.EndpointsNamespace)]
    public class EndpointDto : ICloneable
    {
        /// <summary>
        /// The XmlRoot attribute above uses this as the element name.
        /// </summary>
        public const string RootElement = "endpoint";
        private string _id;
        private string _url;
        private List<string> _capabilities;

        [XmlAttribute("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The Order values make url come before capabilities in the XML.
        /// </summary>
        [XmlElement("url", Order = 1)]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        [XmlArray("capabilities", Order = 2)]
        [XmlArrayItem("capability")]
        public List<string> Capabilities
        {
            get { return _capabilities; }
            set { _capabilities = value; }
        }

        /// <summary>
        /// The result is typed object because of ICloneable, so callers must cast it to
        /// EndpointDto.
        /// </summary>
        public object Clone()
        {
            var clone = new EndpointDto();
            clone.Id = Id;
            clone.Url = Url;
            // A new list keeps edits to the clone's capabilities off the original; the strings
            // themselves are immutable, so sharing them is enough. Null stays null.
            clone.Capabilities = Capabilities != null ? new List<string>(Capabilities) : null;
            return clone;
        }
    }
}
