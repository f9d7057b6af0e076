using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// Describes the shape of a subscription update request request sent by systems consuming IRS Public API.
    /// parameters. This is the object defining the contract to be used
    /// when working with the IRS. The data in this package should be interpreted by the server 
    /// at least as follows. This DTO is used by SET and PATCH request with following XmL as contract for Standalone clients
    /// <code>
    /// <subscriptionupdate xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" updateType="Full" updateDataMode="Replace">
    ///	<data
    ///		xmlns="http://obrotro.com/delivery-services/2-0/subscriptions"
    ///		xmlns:xi="http://www.w3.org/2001/XInclude">
    ///		<property key="OBJECTID">
    ///		    <value>{60BD338E-BB67-437B-9EDA-F0C30B307F58}</value>
    ///	    </property>
    ///	    <property key="RESIN_DESKTOPTITLE">
    ///		    <value>Default</value>
    ///	    </property>
    ///	</data>
    ///	<clientName></clientName>
    ///	<clientAddress></clientAddress>
    /// </subscriptionupdate>
    /// </code>
    /// For account store clients this following contract is used.
    /// <code>
    /// <subscriptionupdate xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" updateType="Full" updateDataMode="Replace">
    ///	<data
    ///		xmlns="http://obrotro.com/delivery-services/2-0/subscriptions"
    ///		xmlns:xi="http://www.w3.org/2001/XInclude">
    ///		<property key="OBJECTID">
    ///		    <value>{60BD338E-BB67-437B-9EDA-F0C30B307F58}</value>
    ///	    </property>
    ///	    <property key="RESIN_DESKTOPTITLE">
    ///		    <value>Default</value>
    ///	    </property>
    ///	</data>
    ///</subscriptionupdate>
    /// </code>
    /// </summary>
    [XmlRoot(ElementName = RootElement)]
    public class SubscriptionUpdateDto : IClientParameters
    {
        // XML element name of the root element
        private const string RootElement = "subscriptionupdate";

        /// <summary>
        /// Gets/Sets the type of update request
        /// </summary>
        [XmlAttribute("updateType")]
        public SubscriptionUpdateTypeDto UpdateType { get; set; }
        
        /// <summary>
        /// Gets/Sets the update data mode of the request
        /// </summary>
        [XmlAttribute("updateDataMode")]
        public DataUpdateModeDto UpdateDataMode { get; set; }
        
        /// <summary>
        /// Gets or sets the Properties in the request
        /// </summary>
        [XmlArrayItem("property")]
        [XmlArray("data", Order = 1, Namespace = "http://obrotro.com/delivery-services/2-0/subscriptions")]
        public List<SubscriptionPropertyDto> Properties { get; set; }

        /// <summary>
        /// Gets a value indicating whether the "properties" element should be serialized.
        /// Required by the XML serializer, although we never want to set it.
        /// </summary>
        [XmlIgnore]
        public bool ShouldSerializeProperties
        {
            // Null omits the data element. Order 1–3 keeps data ahead of clientName and
            // clientAddress.
            get { return (Properties != null); }
        }
        
        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        [XmlElement(ElementName = "clientName", Order = 2)]
        public string ClientName { get; set; }

        /// <summary>
        /// Gets a value indicating whether the "ClientName" element should be serialized.
        /// Required by the XML serializer, although we never want to set it.
        /// </summary>
        [XmlIgnore]
        public bool ClientNameSpecified
        {
            // XmlSerializer's Specified pattern: clientName is written only when non-null. An
            // empty string still appears as an empty element, as in the standalone sample.
            get { return (ClientName != null); }
        }
  
        /// <summary>
        /// Gets or sets the client address.
        /// </summary>
        [XmlElement(ElementName = "clientAddress", Order = 3)]
        public string ClientAddress { get; set; }

        /// <summary>
        /// Gets a value indicating whether the "ClientAddress" element should be serialized.
        /// Required by the XML serializer, although we never want to set it.
        /// </summary>
        [XmlIgnore]
        public bool ClientAddressSpecified
        {
            // Same rule as ClientNameSpecified; requests shaped like the account store sample
            // carry neither element.
            get { return (ClientAddress != null); }
        }

        /// <summary>
        /// Gets the device id, which is never supplied by this request.
        /// </summary>
        [XmlIgnore]
        public string DeviceId
        {
            // Always null. Being XmlIgnore'd, it is never read from or written to the XML, so it
            // carries nothing from this request.
            get
            {
                //To be compatible with IParameters and IClientParameters
                return null;
            }
        }

        /// <summary>
        /// Determines if the subscription update request is valid
        /// </summary>
        /// <returns> true if valid/false otherwise </returns>
        public bool IsValid()
        {
            // Only property keys are checked; UpdateType, UpdateDataMode and the value lists are
            // not validated here.
            return  HasValidProperties();
        }

        /// <summary>
        /// Determines presence of duplicates
        /// </summary>
        /// <returns>true if duplicates are present/false otherwise</returns>
        private static bool HasDuplicates<T>(IEnumerable<T> values)
        {
            // Uses the default equality of T, so for upper-cased strings this is ordinal after
            // ToUpperInvariant. Example: OBJECTID, ObjectId, NAME group into sizes 2 and 1, so the
            // result is true.
            return values.GroupBy(entry => entry).Any(group => group.Count() > 1);
        }
        /// <summary>
        /// Validates all the properties in the given reaquest
        /// </summary>
        /// <returns>false if no property oor property name is null or not unique, true otherwise</returns>
        private bool HasValidProperties()
        {
            // A missing data element is valid, and so is an empty list, since neither check below
            // finds anything.
            if (Properties == null)
            {
                return true;
            }

            //Property name should not be null or empty
            if (Properties.Any(prop => string.IsNullOrEmpty(prop.PropertyKey)))
            {
                // Turning null keys away here is what lets the duplicate check upper-case every
                // key without throwing. Unlike SubscriptionPropertiesDto.IsValid, empty keys are
                // refused too.
                return false;
            }

            //Property name should be unique (case insensitive)
            if (HasDuplicates(Properties.Select(property => property.PropertyKey.ToUpperInvariant())))
            {
                // Case-insensitive, unlike SubscriptionPropertiesDto.IsValid: OBJECTID and
                // objectid are duplicates here but distinct there.
                return false;
            }

            return true;
        }
    }
}
