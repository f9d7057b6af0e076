using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for web view image
    /// </summary>
    [Serializable]
    public class ImageDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public ImageDto Clone()
        {
            // Copies only Url; callers needing an ImageDto use this overload and avoid casting.
            return new ImageDto {Url = Url};
        }

        /// <summary>
        /// ICloneable interface member function defintion 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Explicit interface member, reached only through an ICloneable reference; keep it
            // matching the typed Clone.
            return new ImageDto { Url = Url };
        }
    }
}
