using System.Collections.Generic;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// A list of resources, with the attribute values kept on the list itself.
    /// </summary>
    public class ResourcesDto
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public IDictionary<string, object> Attributes
        {
            get { return attributes; }
        }
    }
}
