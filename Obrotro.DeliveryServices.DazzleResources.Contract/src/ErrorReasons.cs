/*
 * String constants naming reasons a subscription request is refused; each value equals its
 * constant's name.
 */
namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    public class ErrorReasons
    {
        public const string SubscriptionStatusInvalid = "SubscriptionStatusInvalid";
        public const string SubscriptionStatusUnknown = "SubscriptionStatusUnknown";
        public const string SubscriptionsDisabled = "SubscriptionsDisabled";
    }
}
