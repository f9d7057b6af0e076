using System;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.LaunchResultDetails
{
    /// <summary>
    /// One named address of an other detail.
    /// </summary>
    [Serializable]
    public class OtherDetailAddress
    {
        /// <summary>
        /// XmlSerializer needs this constructor.
        /// </summary>
        public OtherDetailAddress()
        {
        }

        public OtherDetailAddress(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
