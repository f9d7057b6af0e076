/*
 * Typed get and set accessors for the subscription fields of a ResourceDto. Each accessor stores
 * or reads its value through the resource's indexer, keyed by an element-name constant.
 * BaseSubscriptionXmlComponent registers these same constants as its element and property names.
 * Getters cast the stored object, so a value of the wrong type throws InvalidCastException.
 * Setters simply overwrite the entry.
 */
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    public static class SubscriptionExtensions
    {
        /// <summary>
        /// Lower-case element names that also serve as indexer keys. Changing one alters both the
        /// XML name and the stored key.
        /// </summary>
        public static readonly string SubscriptionActionsElement = "subscriptionactions";
        public static readonly string SubscriptionStatusElement = "subscriptionstatus";
        public static readonly string SubscriptionIdElement = "subscriptionid";
        public static readonly string SubscriptionDataElement = "subscriptiondata";
        public static readonly string SubscriptionQuestionUrlElement = "subscriptionquestionurl";
        public static readonly string SubscriptionReasonTextElement = "subscriptionreasontext";
        public static readonly string SubscriptionResponseReasonElement = "subscriptionresponsereason";
        
        #region Actions
        public static SubscriptionActionsDto GetSubscriptionActions(this ResourceDto resourceDto)
        {
            // Reference cast: a null stored value yields null, while an object of another type
            // throws InvalidCastException.
            return (SubscriptionActionsDto)resourceDto[SubscriptionActionsElement];
        }

        public static void SetSubscriptionActions(this ResourceDto resourceDto, SubscriptionActionsDto value)
        {
            resourceDto[SubscriptionActionsElement] = value;
        }
        #endregion
        
        #region Status
        
        public static SubscriptionStatusDto? GetSubscriptionStatus(this ResourceDto resourceDto)
        {
            // Nullable cast of a boxed value: null gives an empty nullable, so callers test
            // HasValue.
            return (SubscriptionStatusDto?)resourceDto[SubscriptionStatusElement];
        }

        public static void SetSubscriptionStatus(this ResourceDto resourceDto, SubscriptionStatusDto? value)
        {
            resourceDto[SubscriptionStatusElement] = value;
        }
        #endregion
        
        #region Subscription Id
        public static string GetSubscriptionId(this ResourceDto resourceDto)
        {
            return (string) resourceDto[SubscriptionIdElement];
        }

        public static void SetSubscriptionId(this ResourceDto resourceDto, string value)
        {
            resourceDto[SubscriptionIdElement] = value;
        }
        #endregion


        #region Subscription Details
        public static SubscriptionPropertiesDto GetSubscriptionData(this ResourceDto resourceDto)
        {
            return (SubscriptionPropertiesDto)resourceDto[SubscriptionDataElement];
        }

        public static void SetSubscriptionData(this ResourceDto resourceDto, SubscriptionPropertiesDto value)
        {
            resourceDto[SubscriptionDataElement] = value;
        }

        /// <summary>
        /// True only when data, id and actions are non-null and status has a value. Question URL,
        /// reason text and response reason are not checked. For example, a resource with id, data
        /// and status but no actions returns false. Evaluation stops at the first failing check.
        /// </summary>
        public static bool HasSubscriptionDetails(this ResourceDto resourceDto)
        {
            return resourceDto.GetSubscriptionData() != null &&
                   resourceDto.GetSubscriptionId() != null &&
                   resourceDto.GetSubscriptionActions() != null &&
                   resourceDto.GetSubscriptionStatus().HasValue;
        }
        #endregion
                
        #region Status Question
        /// <summary>
        /// The question URL, reason text and response reason are plain strings, matching their
        /// StringValueHandler registrations.
        /// </summary>
        public static string GetSubscriptionQuestionUrl(this ResourceDto resourceDto)
        {
            return (string) resourceDto[SubscriptionQuestionUrlElement];
        }

        public static void SetSubscriptionQuestionUrl(this ResourceDto resourceDto, string value)
        {
            resourceDto[SubscriptionQuestionUrlElement] = value;
        }

        public static string GetSubscriptionReasonText(this ResourceDto resourceDto)
        {
            return (string) resourceDto[SubscriptionReasonTextElement];
        }

        public static void SetSubscriptionReasonText(this ResourceDto resourceDto, string value)
        {
            resourceDto[SubscriptionReasonTextElement] = value;
        }        

        public static string GetSubscriptionResponseReason(this ResourceDto resourceDto)
        {
            return (string) resourceDto[SubscriptionResponseReasonElement];
        }

        public static void SetSubscriptionResponseReason(this ResourceDto resourceDto, string value)
        {
            resourceDto[SubscriptionResponseReasonElement] = value;
        }        
        #endregion
    }
}
