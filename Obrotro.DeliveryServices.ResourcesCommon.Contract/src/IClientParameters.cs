namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// What a request tells of the client that sent it.
    /// </summary>
    public interface IClientParameters
    {
        string ClientName { get; }

        string ClientAddress { get; }

        string DeviceId { get; }
    }
}
