/*
 * Tests the subscription handlers from BaseSubscriptionXmlComponent by calling them directly over
 * XmlWriter and XmlReader. ResourceDto or ResourcesDto serves as the property bag that each
 * handler reads from and writes into by PropertyName. The element test writes every handler inside
 * one wrapper element, then maps each element it reads back to its handler by local name and
 * namespace. The attribute test goes through ToAttributeValue and FromAttributeValue. Two further
 * tests cover when HasSubscriptionDetails holds and how the enum handler reacts to unknown text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.DazzleResources.Contract;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;
using Xunit;

namespace Obrotro.Tests
{
    /// <summary>
    /// Writes and reads a resource's subscription data the way resource serialization drives the
    /// handlers that BaseSubscriptionXmlComponent registers.
    /// </summary>
    public class ResourceSubscriptionTests
    {
        /// <summary>
        /// One empty namespace set, shared by every WriteToXml and ReadFromXml call in this class.
        /// </summary>
        private static readonly XmlSerializerNamespaces NoNamespaces = new XmlSerializerNamespaces();

        [Fact]
        public void SubscriptionElementsWriteAndReadBackIntoAResource()
        {
            var component = new BaseSubscriptionXmlComponent();
            // The order of this list is the order in which elements are written, and the assertion
            // after reading requires them to come back in that same order.
            var handlers = component.GetElementHandlers();
            var resource = new ResourceDto();
            // All seven subscription properties are set, so every handler has a value to write.
            resource.SetSubscriptionActions(new SubscriptionActionsDto { Url = "https://store.example/actions" });
            resource.SetSubscriptionStatus(SubscriptionStatusDto.Unsubscribed);
            resource.SetSubscriptionId("sub-1");
            resource.SetSubscriptionData(new SubscriptionPropertiesDto { Properties = new List<SubscriptionPropertyDto> { new SubscriptionPropertyDto("OBJECTID", "{1}") } });
            resource.SetSubscriptionQuestionUrl("https://store.example/question");
            // The markup characters in this text check that escaping on write and unescaping on
            // read give back the exact string.
            resource.SetSubscriptionReasonText("a <reason> & more");
            resource.SetSubscriptionResponseReason("approved");

            var output = new StringWriter();
            using (var writer = XmlWriter.Create(output))
            {
                writer.WriteStartElement("resource");
                foreach (var handler in handlers)
                {
                    // The ResourceDto indexer returns whatever value is stored under the handler's
                    // PropertyName, and the handler writes its own element for it.
                    handler.ValueHandler.WriteToXml(writer, resource[handler.PropertyName], NoNamespaces);
                }
                writer.WriteEndElement();
            }

            var read = new ResourceDto();
            var seen = new List<string>();
            using (var reader = XmlReader.Create(new StringReader(output.ToString())))
            {
                // MoveToContent skips the XML declaration that XmlWriter emits, so
                // ReadStartElement finds the wrapper element.
                reader.MoveToContent();
                reader.ReadStartElement("resource");
                // The loop stops at the wrapper's end tag. Each ReadFromXml must leave the reader
                // past its own element, or the loop would meet the same element again.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    // Single throws when no handler matches or when two handlers match, so an
                    // unexpected or ambiguous element fails the test.
                    var handler = handlers.Single(h => h.ElementName == reader.LocalName && h.NameSpace == reader.NamespaceURI);
                    seen.Add(handler.ElementName);
                    read[handler.PropertyName] = handler.ValueHandler.ReadFromXml(reader, NoNamespaces);
                }
            }

            Assert.Equal(handlers.Select(h => h.ElementName), seen);
            Assert.True(read.HasSubscriptionDetails());
            Assert.Equal("https://store.example/actions", read.GetSubscriptionActions().Url);
            Assert.Equal(SubscriptionStatusDto.Unsubscribed, read.GetSubscriptionStatus());
            Assert.Equal("sub-1", read.GetSubscriptionId());
            Assert.Equal("OBJECTID", read.GetSubscriptionData().Properties.Single().PropertyKey);
            Assert.Equal("{1}", read.GetSubscriptionData().Properties.Single().Values.Single());
            Assert.Equal("https://store.example/question", read.GetSubscriptionQuestionUrl());
            Assert.Equal("a <reason> & more", read.GetSubscriptionReasonText());
            Assert.Equal("approved", read.GetSubscriptionResponseReason());
        }

        [Fact]
        public void StatusAttributeWritesAndReadsBackIntoAResourceList()
        {
            // Single also checks that the component registers exactly one attribute handler.
            var attribute = new BaseSubscriptionXmlComponent().GetAttributeHandlers().Single();
            var resources = new ResourcesDto();
            resources.SetSubscriptionsStatus(SubscriptionsStatusDto.Disabled);

            var output = new StringWriter();
            using (var writer = XmlWriter.Create(output))
            {
                writer.WriteStartElement("resources");
                writer.WriteAttributeString(attribute.AttributeName, attribute.NameSpace, attribute.ValueHandler.ToAttributeValue(resources.Attributes[attribute.PropertyName]));
                writer.WriteEndElement();
            }
            // The enum value is written as its member name.
            Assert.Contains("=\"Disabled\"", output.ToString());

            var read = new ResourcesDto();
            // A new ResourcesDto has no status, so the later assertion can only pass because of
            // the read.
            Assert.Null(read.GetSubscriptionsStatus());
            using (var reader = XmlReader.Create(new StringReader(output.ToString())))
            {
                reader.MoveToContent();
                // After MoveToContent the reader sits on the root element, where GetAttribute can
                // look up the attribute by name and namespace.
                read.Attributes[attribute.PropertyName] = attribute.ValueHandler.FromAttributeValue(reader.GetAttribute(attribute.AttributeName, attribute.NameSpace));
            }
            Assert.Equal(SubscriptionsStatusDto.Disabled, read.GetSubscriptionsStatus());
        }

        [Fact]
        public void AnyMissingPartMeansNoSubscriptionDetails()
        {
            var resource = new ResourceDto();
            resource.SetSubscriptionActions(new SubscriptionActionsDto());
            resource.SetSubscriptionId("s");
            resource.SetSubscriptionData(new SubscriptionPropertiesDto());
            // Actions, id and data are set but the status is not, and that alone is enough to make
            // HasSubscriptionDetails false.
            Assert.Null(resource.GetSubscriptionStatus());
            Assert.False(resource.HasSubscriptionDetails());
            resource.SetSubscriptionStatus(SubscriptionStatusDto.Subscribed);
            Assert.True(resource.HasSubscriptionDetails());
            // Clearing the id after the status has been set turns the result false again.
            resource.SetSubscriptionId(null);
            Assert.False(resource.HasSubscriptionDetails());
        }

        [Fact]
        public void EnumHandlerRefusesUnknownText()
        {
            var handler = new EnumValueAttributeHandler(typeof(SubscriptionsStatusDto));
            // Text is parsed by member name into the enum.
            Assert.Equal(SubscriptionsStatusDto.Enabled, handler.FromAttributeValue("Enabled"));
            // A null value gives a null attribute text rather than an exception.
            Assert.Null(handler.ToAttributeValue(null));
            Assert.Throws<System.ArgumentException>(() => handler.FromAttributeValue("Sometimes"));
        }
    }
}
