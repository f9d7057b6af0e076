using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for enumerate web view beldaria link
    /// </summary>
    [Serializable]
    public class LaunchBeldariaDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public LaunchBeldariaDto Clone()
        {
            // Copies just Url into a fresh instance; the strongly typed overload spares callers a
            // cast from object.
            return new LaunchBeldariaDto { Url = Url };
        }

        /// <summary>
        /// ICloneable interface member function defintion 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Duplicates the typed Clone body, so any field later added to the copy must be added
            // here too.
            return new LaunchBeldariaDto { Url = Url };
        }
    }
}
