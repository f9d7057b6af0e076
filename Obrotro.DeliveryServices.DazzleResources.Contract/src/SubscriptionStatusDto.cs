namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// The status of one subscription, written by name in its status element.
    /// </summary>
    public enum SubscriptionStatusDto
    {
        Subscribed,
        Unsubscribed
    }
}
