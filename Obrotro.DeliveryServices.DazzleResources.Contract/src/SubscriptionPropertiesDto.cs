using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// Get associated Properties for subscription. 
    /// This DTO is used by SET/PATCH subscription API. Sample DTO
    /// 
    ///<data xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance">
    ///	<property key="OBJECTID">
    ///		<value>{60BD338E-BB67-437B-9EDA-F0C30B307F58}</value>
    ///	</property>
    ///	<property key="RESIN_DESKTOPTITLE">
    ///		<value>Default</value>
    ///	</property>
    ///</data>
    /// 
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "data", Namespace = "http://obrotro.com/delivery-services/2-0/subscriptions")]
    public class SubscriptionPropertiesDto
    {
        /// <summary>
        /// Get or set the Properties associated with the response.
        /// </summary>
        [XmlElement("property")]
        public List<SubscriptionPropertyDto> Properties { get; set; }

        /// <summary>
        /// Gets a value indicating whether the "data" element should be serialized.
        /// Required by the XML serializer, although we never want to set it.
        /// </summary>
        [XmlIgnore]
        public bool ShouldSerializeProperties
        {
            get { return (Properties != null); }
        }

        /// <summary>
        /// Returns false at the first property with a null key, a null value list or a null value,
        /// or with a key already seen. Empty keys pass here, unlike SubscriptionUpdateDto.IsValid.
        /// </summary>
        public bool IsValid()
        {
            if (Properties != null)
            {
                // Ordinal comparison: OBJECTID and ObjectId count as two distinct keys here. Only
                // the keys matter; the bool is never read.
                Dictionary<string, bool> keys = new Dictionary<string, bool>(StringComparer.Ordinal);
                
                foreach (SubscriptionPropertyDto property in Properties)
                {
                    // The setters reject nulls, but Values hands out the live list, so a null
                    // added to it afterwards is only caught here.
                    if ((property.PropertyKey == null) || (property.Values == null) || (property.Values.Contains(null)))
                    {
                        return false;
                    }

                    if (keys.ContainsKey(property.PropertyKey))
                    {
                        return false;
                    }

                    keys.Add(property.PropertyKey, false);
                }
            }
            
            // A null or empty list is valid.
            return true;
        }
    }
}
