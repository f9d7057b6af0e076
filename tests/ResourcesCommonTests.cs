/*
 * Tests the resource-serialization value handlers on their own, then tests the launch-result
 * document types through Xml.Write and Xml.Read. Every handler call in ValueHandlerTests happens
 * inside an "r" wrapper in a test namespace. Write emits the handler's output inside that wrapper.
 * Read moves onto the child, calls ReadFromXml and then expects the wrapper's end tag.
 * ResultDocumentTests round-trips each result type and checks which attributes appear on success
 * and on failure. It also covers cloning and the equality and hash of LaunchResultDto.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.LaunchResultDetails;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.ResourceSerialization;
using Xunit;

namespace Obrotro.Tests
{
    public class ValueHandlerTests
    {
        /// <summary>
        /// The handlers share the wrapper's namespace, so XmlWriter writes their elements without a
        /// prefix, which the substring assertions depend on.
        /// </summary>
        private const string Ns = "urn:test";

        /// <summary>
        /// Payload type for the DTO handler and the list handler.
        /// </summary>
        public class Item
        {
            public string Name { get; set; }
        }

        private static string Write(IXmlValueHandler handler, object value)
        {
            var output = new StringWriter();
            // Leaving out the declaration makes the output start at the wrapper, so substring
            // checks only ever see element markup.
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("r", Ns);
                handler.WriteToXml(writer, value, new XmlSerializerNamespaces());
                writer.WriteEndElement();
            }
            return output.ToString();
        }

        /// <summary>
        /// Reads the one child of the wrapper and checks that the handler left the reader after it.
        /// </summary>
        private static object Read(IXmlValueHandler handler, string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                // After the wrapper's start tag is consumed, MoveToContent puts the reader on the
                // handler's element, or on the wrapper's end tag if the handler wrote nothing.
                reader.ReadStartElement("r", Ns);
                reader.MoveToContent();
                object value = handler.ReadFromXml(reader, new XmlSerializerNamespaces());
                // ReadEndElement throws an XmlException if the reader is not on the wrapper's end
                // tag.
                reader.ReadEndElement();
                return value;
            }
        }

        [Fact]
        public void StringHandlerWritesAndReadsEmptyElementsToo()
        {
            var handler = new StringValueHandler { ElementName = "text", Namespace = Ns };
            string xml = Write(handler, "a < b & c");
            // The less-than sign and the ampersand must be written as entities.
            Assert.Contains("<text>a &lt; b &amp; c</text>", xml);
            Assert.Equal("a < b & c", Read(handler, xml));
            // Null is written so that reading it gives an empty string, not null.
            Assert.Equal("", Read(handler, Write(handler, null)));
            // A self-closing element also reads as an empty string.
            Assert.Equal("", Read(handler, "<r xmlns='urn:test'><text/></r>"));
        }

        [Fact]
        public void DtoHandlerWritesAndReadsEmptyElementsToo()
        {
            var handler = new DtoValueHandler<Item>(Ns, "item");
            string xml = Write(handler, new Item { Name = "n" });
            // The trailing space requires the start tag to carry something after its name, so a
            // bare item tag fails this check.
            Assert.Contains("<item ", xml);
            Assert.Equal("n", ((Item)Read(handler, xml)).Name);
            // Unlike the string handler, the DTO handler reads an empty element as null.
            Assert.Null(Read(handler, "<r xmlns='urn:test'><item/></r>"));
        }

        [Fact]
        public void ListHandlerWritesNothingForAnEmptyList()
        {
            var handler = new DtosXmlValueHandler<Item>(Ns, "items", "item");
            string xml = Write(handler, new List<Item> { new Item { Name = "a" }, new Item { Name = "b" } });
            // Each item element sits directly inside the items wrapper.
            Assert.Contains("<items><item ", xml);
            var read = (List<Item>)Read(handler, xml);
            Assert.Equal(new[] { "a", "b" }, read.ConvertAll(i => i.Name));

            // An empty list and a null list both write no wrapper at all.
            Assert.DoesNotContain("items", Write(handler, new List<Item>()));
            Assert.DoesNotContain("items", Write(handler, null));
            // An empty wrapper, when read, gives an empty list rather than null.
            Assert.Empty((List<Item>)Read(handler, "<r xmlns='urn:test'><items/></r>"));
        }
    }

    public class ResultDocumentTests
    {
        [Fact]
        public void AssignDesktopResults()
        {
            // A success result carries status="success" and no errorid attribute.
            string success = Xml.Write(AssignDesktopResultDto.CreateSuccessfulResult("PC01"));
            Assert.Contains("status=\"success\"", success);
            Assert.DoesNotContain("errorid", success);
            Assert.Equal("PC01", Xml.Read<AssignDesktopResultDto>(success).NetbiosName);

            var failure = Xml.Read<AssignDesktopResultDto>(Xml.Write(AssignDesktopResultDto.CreateFailedResult("E1")));
            Assert.Equal(AssignDesktopResultDto.AssignDesktopStatus.Failure, failure.Status);
            Assert.Equal("E1", failure.ErrorId);
            // A failure result comes back with no NetbiosName.
            Assert.Null(failure.NetbiosName);
        }

        [Fact]
        public void PowerOffResultHasAnErrorIdOnlyOnFailure()
        {
            string success = Xml.Write(MachinePowerOffResultDto.CreateSuccessfulPowerOffResult());
            Assert.Contains("status=\"success\"", success);
            Assert.DoesNotContain("errorid", success);

            var failure = Xml.Read<MachinePowerOffResultDto>(Xml.Write(MachinePowerOffResultDto.CreateFailedPowerOffResult("E2")));
            Assert.Equal(MachinePowerOffResultDto.MachinePowerOffStatus.Failure, failure.Status);
            Assert.Equal("E2", failure.ErrorId);

            // A failure with a null error id still writes status="failure" but leaves the errorid
            // attribute out.
            string noId = Xml.Write(MachinePowerOffResultDto.CreateFailedPowerOffResult(null));
            Assert.Contains("status=\"failure\"", noId);
            Assert.DoesNotContain("errorid", noId);
        }

        [Fact]
        public void OneTimeTicketClonesAsATicket()
        {
            var ticket = new AccessOneTimeTicketDto { Url = "https://store.example/ticket" };
            // Clone is called both directly and through ICloneable, and both calls must return the
            // ticket type.
            object copy = ticket.Clone();
            object viaInterface = ((System.ICloneable)ticket).Clone();

            Assert.IsType<AccessOneTimeTicketDto>(copy);
            Assert.IsType<AccessOneTimeTicketDto>(viaInterface);
            Assert.NotSame(ticket, copy);
            Assert.Equal(ticket.Url, ((AccessOneTimeTicketDto)viaInterface).Url);
        }

        [Fact]
        public void LaunchResultXmlEqualityAndHash()
        {
            var withDetail = new LaunchResultDto { Status = LaunchResultDto.LaunchStatus.Retry, ResultDetail = new LaunchResultDetailDto() };
            string xml = Xml.Write(withDetail);
            Assert.Contains("status=\"retry\"", xml);
            var read = Xml.Read<LaunchResultDto>(xml);

            // A LaunchResultDto that has been written and read back equals the original, and its
            // hash code matches.
            Assert.Equal(withDetail, read);
            Assert.Equal(withDetail.GetHashCode(), read.GetHashCode());

            var withoutDetail = new LaunchResultDto { Status = LaunchResultDto.LaunchStatus.Retry };
            // Equality is checked in both directions, because only one side has a null
            // ResultDetail.
            Assert.NotEqual(withDetail, withoutDetail);
            Assert.NotEqual(withoutDetail, withDetail);
            // Two separately built instances with the same status are equal, so equality compares
            // values, not references.
            Assert.Equal(withoutDetail, new LaunchResultDto { Status = LaunchResultDto.LaunchStatus.Retry });
            Assert.NotEqual(withoutDetail, new LaunchResultDto { Status = LaunchResultDto.LaunchStatus.Failure });
            // Comparing with a null object returns false instead of throwing.
            Assert.False(withoutDetail.Equals((object)null));
        }

        [Fact]
        public void DesktopInfoWritesOnlyTheElementsItHas()
        {
            // A default DesktopInfoDto writes neither the hostname element nor the assignment type
            // element.
            string empty = Xml.Write(new DesktopInfoDto());
            Assert.DoesNotContain("hostname", empty);
            Assert.DoesNotContain("assignmenttype", empty);

            var read = Xml.Read<DesktopInfoDto>(Xml.Write(new DesktopInfoDto { Hostname = "vm1", AssignmentType = DesktopAssignmentTypeDto.Permanent }));
            Assert.Equal("vm1", read.Hostname);
            Assert.Equal(DesktopAssignmentTypeDto.Permanent, read.AssignmentType);
            // The clone keeps both the hostname and the assignment type.
            var copy = (DesktopInfoDto)read.Clone();
            Assert.Equal("vm1", copy.Hostname);
            Assert.Equal(DesktopAssignmentTypeDto.Permanent, copy.AssignmentType);
        }

        [Fact]
        public void OtherDetailWritesAndReadsBack()
        {
            // The constructor arguments are the address name, the address value, then the ticket,
            // username, password and domain, as the assertions below read them back.
            string xml = Xml.Write(new OtherDetail("app", "http://apps.example", "T1", "user", "secret", "DOMAIN"));
            // The addresses element must come before the ticket element in the written output.
            Assert.True(xml.IndexOf("<addresses>") < xml.IndexOf("<ticket"));
            var read = Xml.Read<OtherDetail>(xml);
            Assert.Equal("app", read.Addresses[0].Name);
            Assert.Equal("http://apps.example", read.Addresses[0].Value);
            Assert.Equal("T1", read.Ticket.Ticket);
            Assert.Equal("user", read.Ticket.Username);
            Assert.Equal("secret", read.Ticket.Password);
            Assert.Equal("DOMAIN", read.Ticket.Domain);
        }
    }
}
