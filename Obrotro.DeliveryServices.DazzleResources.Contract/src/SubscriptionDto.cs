using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.CoreUtilities;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// DTO which represents a subscription going out to clients.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = RootElement, Namespace = "http://obrotro.com/delivery-services/2-0/subscriptions")]
    public class SubscriptionDto : ICloneable
    {
        // XML root element name
        internal const string RootElement = "subscription";

        // XML element name for subscription id
        private const string SubscriptionIdElement = "subscriptionid";
        // XML element name for resource id
        private const string ResourceIdElement = "resourceid";
        // XML element name for status 
        private const string StatusElement = "status";

        /// <summary>
        /// Gets/sets the subscription id
        /// </summary>
        [XmlElement(SubscriptionIdElement, Order = 1)]
        public string SubscriptionId { get; set; }

        /// <summary>
        /// Gets/sets the resource id
        /// </summary>
        [XmlElement(ResourceIdElement, Order = 2)]
        public string ResourceId { get; set; }

        /// <summary>
        /// Gets/sets the subscription status
        /// </summary>
        [XmlElement(StatusElement, Order = 3)]
        public SubscriptionStatusDto Status { get; set; }

        /// <summary>
        /// Schema for the properties dictionary.
        /// </summary>
        [XmlArray("data", Order = 4)]
        [XmlArrayItem("property")]
        public List<SubscriptionPropertyDto> Properties { get; set; }

        /// <summary>
        /// Gets a value indicating whether the "properties" element should be serialized.
        /// Required by the XML serializer, although we never want to set it.
        /// </summary>
        [XmlIgnore]
        public bool ShouldSerializeProperties
        {
            // Null omits the data element, which on the wire differs from an empty list, written
            // as an empty data element. Once one element member has an Order, XmlSerializer
            // requires it on all of them, so new members need one too.
            get { return (Properties != null); }
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        public Object Clone()
        {
            // Keep this list in step with the members above; one added there but not here drops
            // out of the copy. Only Properties goes through CloneList, and Status is assigned
            // directly.
            return new SubscriptionDto
            {
                SubscriptionId = SubscriptionId,
                ResourceId = ResourceId,
                Status = Status,
                Properties = CopyUtilities.CloneList(Properties)
            };
        }
    }
}
