namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// The updateDataMode of a subscription update request.
    /// </summary>
    public enum DataUpdateModeDto
    {
        Replace
    }
}
