namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// Whether subscriptions are available at all, written in a resource list's status attribute.
    /// Disabled goes with the SubscriptionsDisabled error reason.
    /// </summary>
    public enum SubscriptionsStatusDto
    {
        Enabled,
        Disabled
    }
}
