using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Url container marked Serializable so it can travel with the other link contracts.
    /// </summary>
    [Serializable]
    public class FollowMeDataAccessDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public FollowMeDataAccessDto Clone()
        {
            // Copies only Url; the typed overload lets callers avoid casting.
            return new FollowMeDataAccessDto {Url = this.Url};
        }

        /// <summary>
        /// Reached only through an ICloneable reference; keep it matching the typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return new FollowMeDataAccessDto {Url = Url};
        }
    }
}
