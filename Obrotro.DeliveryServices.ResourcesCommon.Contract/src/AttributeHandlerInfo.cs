namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Ties an attribute of a resource list to the key its value is kept under in
    /// ResourcesDto.Attributes and to the handler that converts its text.
    /// </summary>
    public class AttributeHandlerInfo
    {
        public string AttributeName { get; set; }

        public string NameSpace { get; set; }

        public string PropertyName { get; set; }

        public EnumValueAttributeHandler ValueHandler { get; set; }
    }
}
