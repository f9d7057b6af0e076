using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for enumerate web view link
    /// </summary>
    [Serializable]
    public class LaunchIcaDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public LaunchIcaDto Clone()
        {
            // Copies just Url into a fresh instance; the strongly typed overload spares callers a
            // cast from object.
            return new LaunchIcaDto {Url = Url};
        }

        /// <summary>
        /// ICloneable interface member function defintion 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Duplicates the typed Clone body, so any change to what is copied must be made in
            // both places.
            return new LaunchIcaDto { Url = Url };
        }
    }
}
