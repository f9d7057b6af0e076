using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Base of the DTOs that carry a single Url.
    /// </summary>
    [Serializable]
    public abstract class UrlTypeDto
    {
        public string Url { get; set; }
    }
}
