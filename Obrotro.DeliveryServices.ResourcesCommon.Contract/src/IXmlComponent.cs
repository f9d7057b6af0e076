using System.Collections.Generic;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// A part that adds its own elements and attributes to resource serialization.
    /// </summary>
    public interface IXmlComponent
    {
        List<ElementHandlerInfo> GetElementHandlers();

        List<AttributeHandlerInfo> GetAttributeHandlers();
    }
}
