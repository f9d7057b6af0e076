using System.Collections.Generic;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// A resource's element values, each kept under its handler's property name.
    /// </summary>
    public class ResourceDto
    {
        private readonly Dictionary<string, object> elements = new Dictionary<string, object>();

        /// <summary>
        /// An absent name gives null.
        /// </summary>
        public object this[string name]
        {
            get
            {
                object value;
                return elements.TryGetValue(name, out value) ? value : null;
            }
            set
            {
                elements[name] = value;
            }
        }
    }
}
