/*
 * XML list of subscriptions, serialized as repeated subscription elements directly under a
 * subscriptions root in the subscriptions namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.CoreUtilities;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    [Serializable]
    [XmlRoot(ElementName = RootElement, Namespace = "http://vendor.example/delivery-services/2-0/subscriptions")]
    public class SubscriptionsDto : ICloneable
    {
        private const string RootElement = "subscriptions";

        /// <summary>
        /// XmlElement on the list places each subscription straight under the root, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("subscription")]
        public List<SubscriptionDto> Subscriptions { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            return new SubscriptionsDto
            {
                Subscriptions = CopyUtilities.CloneList(Subscriptions),
            };
        }

        #endregion
    }
}
