/*
 * XML request body that updates one subscription by its id. It serializes as
 * subscriptionupdatebyid in the subscriptions namespace, holding the id, a status, and property
 * elements wrapped in a data element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    [XmlRoot(RootElement, Namespace = "http://vendor.example/delivery-services/2-0/subscriptions")]
    public class SubscriptionUpdateByIdDto
    {
        private const string RootElement = "subscriptionupdatebyid";
        private const string SubscriptionIdElement = "subscriptionid";
        private const string SecurityDataElement = "securitydata";
        private const string StatusElement = "status";


        /// <summary>
        /// Order sets the element sequence to id, status, then data. XmlSerializer requires an
        /// Order on every serialized member once any member uses one.
        /// </summary>
        [XmlElement(SubscriptionIdElement, Order = 1)]
        public string SubscriptionId { get; set; }

        [XmlElement(StatusElement, Order = 3)]
        public SubscriptionStatusDto Status { get; set; }

        [XmlArrayItem("property")]
        [XmlArray("data", Order = 4)]
        public List<SubscriptionPropertyDto> Data { get; set; }

        [XmlIgnore]
        public bool ShouldSerializeData
        {
            get { return Data != null; }
        }

    }
}
