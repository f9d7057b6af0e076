using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.ResourceSerialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Ties an element of a resource to the key its value is kept under in a ResourceDto and to
    /// the handler that writes and reads it.
    /// </summary>
    public class ElementHandlerInfo
    {
        public string ElementName { get; set; }

        public string NameSpace { get; set; }

        public string PropertyName { get; set; }

        public IXmlValueHandler ValueHandler { get; set; }
    }
}
