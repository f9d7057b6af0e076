using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for enumerate to Assignment context.
    /// </summary>
    [Serializable]
    public class AssignDesktopDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public AssignDesktopDto Clone()
        {
            // Copies only Url into a new instance, which the caller then owns and may change
            // freely.
            return new AssignDesktopDto { Url = Url };
        }

        /// <summary>
        /// ICloneable interface member function definition 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Explicit interface member, reached only through an ICloneable reference; keep it
            // matching the typed Clone.
            return new AssignDesktopDto { Url = Url };
        }
    }
}
