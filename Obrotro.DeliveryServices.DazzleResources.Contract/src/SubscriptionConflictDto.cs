using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.CoreUtilities;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// Get associated Properties for subscription conflict. 
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = RootElement, Namespace = "http://obrotro.com/delivery-services/2-0/subscriptions")]
    public class SubscriptionConflictDto : ICloneable
    {
        // XML root element name
        internal const string RootElement = "subscriptionConflict";
        // XML attribute name
        internal const string ReasonAttribute = "reason";
        /// <summary>
        /// Get/set the reason attribute.
        /// </summary>
        [XmlAttribute(ReasonAttribute)]
        public string Reason { get; set; }

        /// <summary>
        /// Specify whether the reason attribute has been set.
        /// </summary>
        [XmlIgnore]
        public bool ShouldSerializeReason
        {
            // True exactly when Reason is non-null; an empty string still counts as set and would
            // be written as reason="".
            get { return (Reason != null); }
        }
        /// <summary>
        /// Get or set the Properties associated with the response.
        /// </summary>
        [XmlArrayItem("property")]
        [XmlArray("data", Order = 1)]
        public List<SubscriptionPropertyDto> Properties { get; set; }

        /// <summary>
        /// Gets a value indicating whether the "data" element should be serialized.
        /// Required by the XML serializer, although we never want to set it.
        /// </summary>
        [XmlIgnore]
        public bool ShouldSerializeProperties
        {
            // Only a null list leaves out the data element. An empty list is not null, so it is
            // written as an empty data element.
            get { return (Properties != null); }
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        public Object Clone()
        {
            // Reason is copied by reference, which is enough for an immutable string. Properties
            // go through CloneList rather than plain assignment, per the deep-copy contract above.
            return new SubscriptionConflictDto
            {
                Reason = Reason,
                Properties = CopyUtilities.CloneList(Properties)
            };
        }
    }
}
