/*
 * Declares how a resource's subscription fields map to and from XML. Each handler entry pairs a
 * name in the subscriptions namespace with a property name and a value handler that converts the
 * content. Element and property names come from SubscriptionExtensions, and the attribute name
 * comes from SubscriptionAttributeExtensions. This keeps the registered names identical to the
 * keys those extension methods use to read and write resources. Seven child elements are
 * registered, plus one attribute that carries the overall subscriptions status.
 */
using System.Collections.Generic;
using Obrotro.DeliveryServices.ResourcesCommon.Contract;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.ResourceSerialization;

namespace Obrotro.DeliveryServices.DazzleResources.Contract
{
    /// <summary>
    /// Implements IXmlComponent by building new handler lists on every call, so a caller can change
    /// a returned list without affecting later calls.
    /// </summary>
    public class BaseSubscriptionXmlComponent : IXmlComponent
    {
        /// <summary>
        /// Same namespace URI as the XmlRoot of SubscriptionsDto and SubscriptionUpdateByIdDto.
        /// Changing it here alone would put these handlers and those roots in different namespaces.
        /// </summary>
        private const string SubscriptionsNamespace = "http://vendor.example/delivery-services/2-0/subscriptions";

        public List<ElementHandlerInfo> GetElementHandlers()
        {
            // Actions, status and data are structured values handled by DtoValueHandler typed to
            // their DTO. Id, question URL, reason text and response reason use StringValueHandler.
            // Each handler repeats the namespace and element name given to its ElementHandlerInfo,
            // so renaming an element means changing both places.
            return new List<ElementHandlerInfo>
                {
                    new ElementHandlerInfo
                    {
                        // PropertyName equals ElementName, which is the key the
                        // SubscriptionExtensions getters and setters use to index the resource.
                        ElementName=SubscriptionExtensions.SubscriptionActionsElement,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName=SubscriptionExtensions.SubscriptionActionsElement,
                        ValueHandler = new DtoValueHandler<SubscriptionActionsDto>(SubscriptionsNamespace, SubscriptionExtensions.SubscriptionActionsElement),
                    },
                    new ElementHandlerInfo
                    {
                        ElementName=SubscriptionExtensions.SubscriptionStatusElement,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName=SubscriptionExtensions.SubscriptionStatusElement,
                        ValueHandler = new DtoValueHandler<SubscriptionStatusDto>(SubscriptionsNamespace, SubscriptionExtensions.SubscriptionStatusElement),
                    },
                    new ElementHandlerInfo
                    {
                        ElementName = SubscriptionExtensions.SubscriptionIdElement,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName = SubscriptionExtensions.SubscriptionIdElement,
                        ValueHandler = new StringValueHandler{Namespace=SubscriptionsNamespace, ElementName=SubscriptionExtensions.SubscriptionIdElement},
                    },

                     new ElementHandlerInfo
                    {
                        ElementName=SubscriptionExtensions.SubscriptionDataElement,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName=SubscriptionExtensions.SubscriptionDataElement,
                        ValueHandler = new DtoValueHandler<SubscriptionPropertiesDto>(SubscriptionsNamespace, SubscriptionExtensions.SubscriptionDataElement),
                    },
                    
                    new ElementHandlerInfo
                    {
                        ElementName = SubscriptionExtensions.SubscriptionQuestionUrlElement,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName = SubscriptionExtensions.SubscriptionQuestionUrlElement,
                        ValueHandler = new StringValueHandler{Namespace=SubscriptionsNamespace, ElementName=SubscriptionExtensions.SubscriptionQuestionUrlElement},
                    },

                    new ElementHandlerInfo
                    {
                        ElementName = SubscriptionExtensions.SubscriptionReasonTextElement,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName = SubscriptionExtensions.SubscriptionReasonTextElement,
                        ValueHandler = new StringValueHandler{Namespace=SubscriptionsNamespace, ElementName=SubscriptionExtensions.SubscriptionReasonTextElement},
                    },
                    new ElementHandlerInfo
                    {
                        ElementName = SubscriptionExtensions.SubscriptionResponseReasonElement,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName = SubscriptionExtensions.SubscriptionResponseReasonElement,
                        ValueHandler = new StringValueHandler{Namespace=SubscriptionsNamespace, ElementName=SubscriptionExtensions.SubscriptionResponseReasonElement},
                    },
                    
                };
        }

        /// <summary>
        /// The subscriptions status is read as an attribute, not a child element. Its PropertyName
        /// is the key that SubscriptionAttributeExtensions uses in the Attributes map.
        /// </summary>
        public List<AttributeHandlerInfo> GetAttributeHandlers()
        {
            return new List<AttributeHandlerInfo>
                {
                    new AttributeHandlerInfo
                    {
                        // Uses the plural SubscriptionsStatusDto enum, a different type from the
                        // SubscriptionStatusDto element registered above.
                        AttributeName = SubscriptionAttributeExtensions.StatusAttribute,
                        NameSpace = SubscriptionsNamespace,
                        PropertyName =SubscriptionAttributeExtensions.StatusAttribute,
                        ValueHandler = new EnumValueAttributeHandler(typeof(SubscriptionsStatusDto))
                    },
                };
        }        
    }
}
