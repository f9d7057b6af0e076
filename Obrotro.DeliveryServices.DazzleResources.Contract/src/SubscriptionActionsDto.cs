/*
 * Subscription actions value: a UrlTypeDto whose only copied state is Url, with a typed Clone and
 * an explicit ICloneable.Clone.
 */
using System;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    [Serializable]
    public class SubscriptionActionsDto : UrlTypeDto, ICloneable
    {
        #region ICloneable Members

        public SubscriptionActionsDto Clone()
        {
            return new SubscriptionActionsDto
            {
                Url = Url,
            };
        }

        /// <summary>
        /// Repeats the typed Clone body instead of calling it, so any new field must be copied in
        /// both methods.
        /// </summary>
        object ICloneable.Clone()
        {
            return new SubscriptionActionsDto
            {
                Url = Url,
            };
        }
        #endregion
    }
}
