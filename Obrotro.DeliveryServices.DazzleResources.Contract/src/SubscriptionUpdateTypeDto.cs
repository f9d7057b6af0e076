namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// The updateType of a subscription update request.
    /// </summary>
    public enum SubscriptionUpdateTypeDto
    {
        Full
    }
}
