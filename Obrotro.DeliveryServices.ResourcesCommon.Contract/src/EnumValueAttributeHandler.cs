using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Converts an attribute's text to a value of one enum type and back, by the member's name.
    /// </summary>
    public class EnumValueAttributeHandler
    {
        public EnumValueAttributeHandler(Type enumType)
        {
            EnumType = enumType;
        }

        public Type EnumType { get; private set; }

        /// <summary>
        /// Gives the member's name; a null value gives null, so no attribute is written.
        /// </summary>
        public string ToAttributeValue(object value)
        {
            return value == null ? null : Enum.Format(EnumType, value, "G");
        }

        /// <summary>
        /// Throws ArgumentException for text that names no member of the enum.
        /// </summary>
        public object FromAttributeValue(string text)
        {
            return Enum.Parse(EnumType, text);
        }
    }
}
