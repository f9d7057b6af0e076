/*
 * Reads and writes a resource collection's overall subscriptions status in its Attributes map
 * under "subscriptionsstatus". BaseSubscriptionXmlComponent registers that same name as an enum
 * attribute.
 */
using Obrotro.DeliveryServices.CoreUtilities;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    public static class SubscriptionAttributeExtensions
    {
        public static readonly string StatusAttribute = "subscriptionsstatus";
        
        #region Status
        public static SubscriptionsStatusDto? GetSubscriptionsStatus(this ResourcesDto resourcesDto)
        {
            // The nullable cast unboxes the stored object. A null result gives an empty nullable,
            // while a stored value of another type throws InvalidCastException.
            return (SubscriptionsStatusDto?) resourcesDto.Attributes.GetOrDefault(StatusAttribute);
        }

        public static void SetSubscriptionsStatus(this ResourcesDto resourcesDto, SubscriptionsStatusDto? value)
        {
            resourcesDto.Attributes[StatusAttribute] = value;
        }
        #endregion
    }
}
