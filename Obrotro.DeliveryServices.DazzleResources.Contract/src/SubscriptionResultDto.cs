using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.CoreUtilities;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// DTO which represents the result of a create action on a single subscription.
    /// It is basically similar to the subscription dto except an extra tag for resource id.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = RootElement, Namespace = "http://obrotro.com/delivery-services/2-0/subscriptions")]
    public class SubscriptionResultDto : ICloneable
    {
        // XML root element name
        internal const string RootElement = "subscriptionResult";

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
        [XmlArrayItem("property")]
        [XmlArray("data", Order = 4)]
        public List<SubscriptionPropertyDto> Properties { get; set; }

        /// <summary>
        /// Gets a value indicating whether the "properties" element should be serialized.
        /// Required by the XML serializer, although we never want to set it.
        /// </summary>
        [XmlIgnore]
        public bool ShouldSerializeProperties
        {
            // Only a null list omits the data element; an empty list still yields an empty data
            // element. Order 1–4 fixes the element sequence: subscriptionid, resourceid, status,
            // data.
            get { return (Properties != null); }
        }


        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        public Object Clone()
        {
            // Every serialized member has to be listed here, because a member added above but not
            // here is silently left out of the copy. Only Properties goes through CloneList;
            // Status is assigned as is.
            return new SubscriptionResultDto
            {
                SubscriptionId = SubscriptionId,
                ResourceId = ResourceId,
                Status = Status,
                Properties = CopyUtilities.CloneList(Properties)
            };
        }
    }
}
