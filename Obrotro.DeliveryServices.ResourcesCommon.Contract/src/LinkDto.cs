using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for enumerate web view link
    /// </summary>
    [Serializable]
    public class LinkDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public LinkDto Clone()
        {
            // Only Url is carried over; UrlTypeDto's other state is not shown, so the new object
            // shares nothing else with this one.
            return new LinkDto { Url = this.Url };
        }

        /// <summary>
        /// ICloneable interface member function defintion 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Builds a separate instance rather than calling the typed Clone, so both must be kept
            // in step by hand.
            return new LinkDto { Url = this.Url };
        }
    }
}
