using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for web view icon
    /// </summary>
    [Serializable]
    public class IconDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public IconDto Clone()
        {
            // Copies only Url; callers needing an IconDto use this overload and avoid casting.
            return new IconDto {Url = Url};
        }

        /// <summary>
        /// ICloneable interface member function defintion 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Explicit interface member, reached only through an ICloneable reference; keep it
            // matching the typed Clone.
            return new IconDto { Url = Url };
        }
    }
}
