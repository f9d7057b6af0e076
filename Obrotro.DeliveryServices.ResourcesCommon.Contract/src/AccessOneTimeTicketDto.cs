using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Data transfer for enumerate to One Time Ticket context.
    /// </summary>
    [Serializable]
    public class AccessOneTimeTicketDto : UrlTypeDto, ICloneable
    {
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <returns>The clone instance of the object.</returns>
        public AccessOneTimeTicketDto Clone()
        {
            // Only Url is carried over into the object that is returned; its type is the one
            // declared by this method.
            return new AccessOneTimeTicketDto { Url = Url };
        }

        /// <summary>
        /// ICloneable interface member function definition 
        /// </summary>
        /// <returns></returns>
        object ICloneable.Clone()
        {
            // Explicit interface member, reached only through an ICloneable reference; it builds
            // the same type as the typed Clone.
            return new AccessOneTimeTicketDto { Url = Url };
        }
    }
}
