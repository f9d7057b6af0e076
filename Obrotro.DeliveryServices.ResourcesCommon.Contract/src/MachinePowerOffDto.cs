using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for enumerate to power off context
    /// </summary>
    [Serializable]
    public class MachinePowerOffDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public MachinePowerOffDto Clone()
        {
            // Copies only Url into a new instance, which the caller then owns and may change
            // freely.
            return new MachinePowerOffDto { Url = Url };
        }

        /// <summary>
        /// ICloneable interface member function defintion 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Explicit interface member, reached only through an ICloneable reference; keep it
            // matching the typed Clone above.
            return new MachinePowerOffDto { Url = Url };
        }
    }
}
