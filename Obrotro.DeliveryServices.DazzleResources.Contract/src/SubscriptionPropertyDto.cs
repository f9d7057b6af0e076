using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.CoreUtilities;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /***********************************************************************************************
     * WARNING
     * 
     * DO NOT fool around with this class unless you really know what you are doing.  This class is 
     * serialized as part of the public contract with legacy 1.0 store subscriptions as well as current
     * versions.
     * The older subscription properties schema looks something like this
     * 
     * <resources xmlns='http://schemas.obrotro.com/2011/winsf/resourcelist.xsd'>
     *  <resource id='1'>
     *    <attributes>
     *      <attribute name='Last.Synced' value='1/12/2012 8:09:15 AM' type='Auto'  />
     *      <attribute name='NAME' value='MyDesktop1' type='System' />
     *      <attribute name='IF_SERVER_TYPE_DESKTOP' value='' type='System' />
     *      <attribute name='RESIN_DESKTOPTITLE' value='Silent' type='System' />
     *      <attribute name='CGP_PORT_NUMBER' value='80' type='System' />
     *      <attribute name='ICA_BROADCAST' value='Yes' type='System' />
     *      <attribute name='ICA_SERVER_ADDRESSES' value='myApp62.myDomain' type='System' />
     *      <attribute name='LEASE_ID' value='125502695' type='System' />
     *      <attribute name='DELIVERYTYPE' value='OBROTRO' type='System' />
     *      <attribute name='PATH' value='MyDesktop1' type='System' />
     *   </attributes>
     * </resource>
     *</resources>
     *
     * and the newer contract is something like that
     * <data
     *   xmlns="http://obrotro.com/delivery-services/2-0/subscriptions"
     *   xmlns:xi="http://www.w3.org/2001/XInclude">
     *   <property key="OBJECTID">
     *     <value>{02800169-7651-4A59-8211-F2D08DAED0B9}</value>
     *   </property>
     *   <property key="RESIN_DESKTOPTITLE">
     *     <value>Silent</value>
     *   </property>
     * </data>
     *
     ***********************************************************************************************/

    /// <summary>
    /// Represents an attribute of a subscription.
    /// </summary>
    [Serializable] 
    [XmlRoot(ElementName = PropertyElement, Namespace = "http://obrotro.com/delivery-services/2-0/subscriptions")]
    public class SubscriptionPropertyDto : ICloneable
    {
        // XML element name of the root element
        public const string ArrayElement = "data";
        // XML element name of the property element
        public const string PropertyElement = "property";
        // XML attribute name of the name of the property
        private const string PropertyAttributeName = "key";
        // XML element name of the value element
        private const string ValueElementName = "value";

        /// <summary>
        /// Name of the Subscription Property.
        /// </summary>
        [XmlIgnore] 
        private string propertyKey;

        /// <summary>
        /// Values of the Subscription Property.
        /// </summary>
        [XmlIgnore] 
        private List<string> values;

        ///<summary>
        ///Basic Constructor
        ///</summary>
        public SubscriptionPropertyDto()
        {
            // XmlSerializer needs this parameterless constructor. Starting from an empty key and
            // an empty list keeps both setters' non-null rule true before deserialization fills
            // them in.
            PropertyKey = string.Empty;
            Values = new List<string>();
        }
        ///<summary>
        ///Copy Constructor
        ///</summary>   
        public SubscriptionPropertyDto(SubscriptionPropertyDto toCopy)
        {
            if (toCopy == null)
            {
                throw new ArgumentNullException("toCopy");
            }

            // Both values pass through the setters, so the null rules below guard the copy too.
            this.PropertyKey = toCopy.PropertyKey;
            this.Values = CopyUtilities.CloneList(toCopy.Values);
        }

        ///<summary>
        ///Constructor
        ///<param name="name">Property Key</param>
        ///<param name="values">Property Value</param>
        ///</summary>
        public SubscriptionPropertyDto(string name, IEnumerable<string> values)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // Example: new SubscriptionPropertyDto("RESIN_DESKTOPTITLE", "Default") gives key
            // RESIN_DESKTOPTITLE with one value element. Passing only a name gives an empty value
            // list.
            PropertyKey = name;
            Values = CopyUtilities.CloneList(values);
        }

        ///<summary>
        ///Constructor
        ///<param name="name">Property Key</param>
        ///<param name="values">Property Value array</param>
        ///</summary>
        public SubscriptionPropertyDto(string name, params string[] values)
            : this(name, (IEnumerable<string>)values)
        {
        }

        /// <summary>
        /// Gets or sets the name of the resource.
        /// </summary>
        [XmlAttribute(AttributeName = "key", Namespace = "http://obrotro.com/delivery-services/2-0/subscriptions")]
        public string PropertyKey
        {
            get { return this.propertyKey; }
            set
            {
                // Null is rejected but an empty key is accepted; SubscriptionUpdateDto.IsValid is
                // what turns empty keys away.
                if (value == null)
                {
                    // The reported parameter name is ValueElementName, "value", the same as for
                    // Values.
                    throw new ArgumentNullException(ValueElementName);
                }

                this.propertyKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the resource.
        /// </summary>
        [XmlElement(ValueElementName)]
        public List<string> Values
        {
            // XmlElement on a list writes each string as its own value element directly under
            // property, with no wrapper.
            get { return this.values; }
            set
            {
                // Rejects a null list or one holding a null entry. The list is stored as given,
                // not copied, so the caller keeps a live reference and can still add nulls later.
                // SubscriptionPropertiesDto.IsValid checks for that.
                if ((value == null) || value.Contains(null))
                {
                    throw new ArgumentNullException(ValueElementName);
                }

                this.values = value;
            }
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        public Object Clone()
        {
            // Delegates to the copy constructor so cloning and copying apply the same null checks.
            return new SubscriptionPropertyDto(this);
        }
    }
}
