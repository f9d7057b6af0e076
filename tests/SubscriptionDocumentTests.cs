/*
 * Round-trips the subscription documents through Xml.Write and Xml.Read and checks which elements
 * and attributes are left out for null values. It starts from two literal update requests that
 * differ only in their client elements. AssertSameProperties flattens each property into
 * key=value|value text, so a single Equal call compares keys, values and order. CloneIsDeep
 * changes copies and then checks the originals through that same comparison.
 * SubscriptionRequestCheckTests covers the IsValid rules of the update request and of the property
 * set, plus the null guards on SubscriptionPropertyDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obrotro.DeliveryServices.DazzleResources.Contract;
using Xunit;

namespace Obrotro.Tests
{
    public class SubscriptionDocumentTests
    {
        // The standalone request exactly as SubscriptionUpdateDto's comment documents it.
        private const string StandaloneRequest = @"<subscriptionupdate xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" updateType=""Full"" updateDataMode=""Replace"">
	<data
		xmlns=""http://obrotro.com/delivery-services/2-0/subscriptions""
		xmlns:xi=""http://www.w3.org/2001/XInclude"">
		<property key=""OBJECTID"">
		    <value>{60BD338E-BB67-437B-9EDA-F0C30B307F58}</value>
	    </property>
	    <property key=""RESIN_DESKTOPTITLE"">
		    <value>Default</value>
	    </property>
	</data>
	<clientName></clientName>
	<clientAddress></clientAddress>
</subscriptionupdate>";

        // The account store request is the same without the client elements.
        private static readonly string AccountStoreRequest = StandaloneRequest.Replace("\t<clientName></clientName>\n\t<clientAddress></clientAddress>\n", "");

        /// <summary>
        /// A new list is built on every call, so a test can change one copy and still compare
        /// against an untouched one. The second property has two values to cover multi-valued
        /// properties.
        /// </summary>
        private static List<SubscriptionPropertyDto> Properties()
        {
            return new List<SubscriptionPropertyDto>
            {
                new SubscriptionPropertyDto("OBJECTID", "{60BD338E-BB67-437B-9EDA-F0C30B307F58}"),
                new SubscriptionPropertyDto("TAGS", "a", "b"),
            };
        }

        private static void AssertSameProperties(List<SubscriptionPropertyDto> expected, List<SubscriptionPropertyDto> actual)
        {
            // For example, the list from Properties() becomes the OBJECTID entry followed by
            // "TAGS=a|b". Equal on the two sequences also checks count and order.
            Assert.Equal(expected.Select(p => p.PropertyKey + "=" + string.Join("|", p.Values)), actual.Select(p => p.PropertyKey + "=" + string.Join("|", p.Values)));
        }

        [Fact]
        public void DocumentedRequestsReadAsTheyStand()
        {
            var standalone = Xml.Read<SubscriptionUpdateDto>(StandaloneRequest);
            var accountStore = Xml.Read<SubscriptionUpdateDto>(AccountStoreRequest);

            // Both requests must give the same update type, data mode and properties.
            foreach (var request in new[] { standalone, accountStore })
            {
                Assert.Equal(SubscriptionUpdateTypeDto.Full, request.UpdateType);
                Assert.Equal(DataUpdateModeDto.Replace, request.UpdateDataMode);
                Assert.Equal(new[] { "OBJECTID", "RESIN_DESKTOPTITLE" }, request.Properties.Select(p => p.PropertyKey));
                Assert.Equal("{60BD338E-BB67-437B-9EDA-F0C30B307F58}", request.Properties[0].Values.Single());
                Assert.Equal("Default", request.Properties[1].Values.Single());
                // Neither request has a device id, so it reads as null.
                Assert.Null(request.DeviceId);
            }
            // Empty client elements read as empty strings, while the account store request, which
            // has no client elements, reads them as null.
            Assert.Equal("", standalone.ClientName);
            Assert.Equal("", standalone.ClientAddress);
            Assert.Null(accountStore.ClientName);
            Assert.Null(accountStore.ClientAddress);

            // Writing the standalone request again and reading it back keeps the empty client
            // name.
            var again = Xml.Read<SubscriptionUpdateDto>(Xml.Write(standalone));
            AssertSameProperties(standalone.Properties, again.Properties);
            Assert.Equal("", again.ClientName);
        }

        [Fact]
        public void UpdateRequestLeavesOutNullListAndNames()
        {
            // A default update request writes no data element and no client elements.
            string xml = Xml.Write(new SubscriptionUpdateDto());
            Assert.DoesNotContain("<data", xml);
            Assert.DoesNotContain("clientName", xml);
            Assert.DoesNotContain("clientAddress", xml);

            var read = Xml.Read<SubscriptionUpdateDto>(Xml.Write(new SubscriptionUpdateDto { ClientName = "pc", ClientAddress = "10.0.0.1", Properties = Properties() }));
            Assert.Equal("pc", read.ClientName);
            Assert.Equal("10.0.0.1", read.ClientAddress);
            AssertSameProperties(Properties(), read.Properties);
        }

        [Fact]
        public void SubscriptionDocumentsWriteAndReadBack()
        {
            // The second subscription has only an id, so its properties stay null.
            var subscriptions = new SubscriptionsDto
            {
                Subscriptions = new List<SubscriptionDto>
                {
                    new SubscriptionDto { SubscriptionId = "s1", ResourceId = "r1", Status = SubscriptionStatusDto.Unsubscribed, Properties = Properties() },
                    new SubscriptionDto { SubscriptionId = "s2" },
                },
            };
            var readSubscriptions = Xml.Read<SubscriptionsDto>(Xml.Write(subscriptions));
            Assert.Equal(2, readSubscriptions.Subscriptions.Count);
            var first = readSubscriptions.Subscriptions[0];
            Assert.Equal("s1", first.SubscriptionId);
            Assert.Equal("r1", first.ResourceId);
            Assert.Equal(SubscriptionStatusDto.Unsubscribed, first.Status);
            AssertSameProperties(Properties(), first.Properties);

            var result = Xml.Read<SubscriptionResultDto>(Xml.Write(new SubscriptionResultDto { SubscriptionId = "s", ResourceId = "r", Status = SubscriptionStatusDto.Unsubscribed, Properties = Properties() }));
            Assert.Equal("s", result.SubscriptionId);
            Assert.Equal("r", result.ResourceId);
            Assert.Equal(SubscriptionStatusDto.Unsubscribed, result.Status);
            AssertSameProperties(Properties(), result.Properties);

            // The conflict reason is written as an attribute.
            string conflictXml = Xml.Write(new SubscriptionConflictDto { Reason = "taken", Properties = Properties() });
            Assert.Contains("reason=\"taken\"", conflictXml);
            var conflict = Xml.Read<SubscriptionConflictDto>(conflictXml);
            Assert.Equal("taken", conflict.Reason);
            AssertSameProperties(Properties(), conflict.Properties);

            // This type keeps its properties under Data, not Properties.
            var byId = Xml.Read<SubscriptionUpdateByIdDto>(Xml.Write(new SubscriptionUpdateByIdDto { SubscriptionId = "s", Status = SubscriptionStatusDto.Unsubscribed, Data = Properties() }));
            Assert.Equal("s", byId.SubscriptionId);
            Assert.Equal(SubscriptionStatusDto.Unsubscribed, byId.Status);
            AssertSameProperties(Properties(), byId.Data);
        }

        [Fact]
        public void NullListsAndNamesAreLeftOutAndAnEmptyListIsKept()
        {
            Assert.DoesNotContain("<data", Xml.Write(new SubscriptionDto { SubscriptionId = "s" }));
            Assert.DoesNotContain("<data", Xml.Write(new SubscriptionResultDto()));
            Assert.DoesNotContain("<data", Xml.Write(new SubscriptionUpdateByIdDto()));
            // The closing bracket in the search text stops a longer element name that starts with
            // subscription from matching.
            Assert.DoesNotContain("<subscription>", Xml.Write(new SubscriptionsDto()));
            string conflictXml = Xml.Write(new SubscriptionConflictDto());
            // A null reason writes no attribute.
            Assert.DoesNotContain("reason", conflictXml);
            Assert.DoesNotContain("<data", conflictXml);

            // An empty property list survives the round trip as an empty list, not as null.
            var empty = Xml.Read<SubscriptionDto>(Xml.Write(new SubscriptionDto { Properties = new List<SubscriptionPropertyDto>() }));
            Assert.NotNull(empty.Properties);
            Assert.Empty(empty.Properties);
        }

        [Fact]
        public void CloneIsDeep()
        {
            var subscriptions = new SubscriptionsDto { Subscriptions = new List<SubscriptionDto> { new SubscriptionDto { SubscriptionId = "s", Status = SubscriptionStatusDto.Unsubscribed, Properties = Properties() } } };
            var copy = (SubscriptionsDto)subscriptions.Clone();
            Assert.Equal("s", copy.Subscriptions[0].SubscriptionId);
            Assert.Equal(SubscriptionStatusDto.Unsubscribed, copy.Subscriptions[0].Status);
            // The copy is changed at three levels: a scalar, the values of a nested property, and
            // the subscription list itself.
            copy.Subscriptions[0].SubscriptionId = "changed";
            copy.Subscriptions[0].Properties[0].Values.Add("added");
            copy.Subscriptions.Add(new SubscriptionDto());
            // The original still has one subscription, its old id and its original property
            // values.
            Assert.Single(subscriptions.Subscriptions);
            Assert.Equal("s", subscriptions.Subscriptions[0].SubscriptionId);
            AssertSameProperties(Properties(), subscriptions.Subscriptions[0].Properties);

            var result = new SubscriptionResultDto { ResourceId = "r", Properties = Properties() };
            var resultCopy = (SubscriptionResultDto)result.Clone();
            // Renaming a property key in the copy leaves the original's keys alone.
            resultCopy.Properties[0].PropertyKey = "changed";
            Assert.Equal("r", resultCopy.ResourceId);
            AssertSameProperties(Properties(), result.Properties);

            var conflict = new SubscriptionConflictDto { Reason = "x", Properties = Properties() };
            var conflictCopy = (SubscriptionConflictDto)conflict.Clone();
            // Clearing the TAGS values in the copy leaves the original's values alone.
            conflictCopy.Properties[1].Values.Clear();
            Assert.Equal("x", conflictCopy.Reason);
            AssertSameProperties(Properties(), conflict.Properties);

            // A null property list stays null in the clone.
            Assert.Null(((SubscriptionDto)new SubscriptionDto().Clone()).Properties);
        }
    }

    public class SubscriptionRequestCheckTests
    {
        [Fact]
        public void UpdateRequestRefusesEmptyAndCaseInsensitiveDuplicateKeys()
        {
            // A request with no properties counts as valid.
            Assert.True(new SubscriptionUpdateDto().IsValid());
            Assert.True(new SubscriptionUpdateDto { Properties = new List<SubscriptionPropertyDto> { new SubscriptionPropertyDto("OBJECTID"), new SubscriptionPropertyDto("NAME") } }.IsValid());
            // An empty key makes the update request invalid.
            Assert.False(new SubscriptionUpdateDto { Properties = new List<SubscriptionPropertyDto> { new SubscriptionPropertyDto("") } }.IsValid());
            // Keys that differ only in letter case count as duplicates for an update request.
            Assert.False(new SubscriptionUpdateDto { Properties = new List<SubscriptionPropertyDto> { new SubscriptionPropertyDto("OBJECTID"), new SubscriptionPropertyDto("ObjectId") } }.IsValid());
        }

        [Fact]
        public void PropertiesRefuseNullValuesAndOrdinalDuplicates()
        {
            Assert.True(new SubscriptionPropertiesDto().IsValid());
            // The property set accepts an empty key and keys that differ only in case, unlike the
            // update request.
            Assert.True(new SubscriptionPropertiesDto { Properties = new List<SubscriptionPropertyDto> { new SubscriptionPropertyDto(""), new SubscriptionPropertyDto("OBJECTID"), new SubscriptionPropertyDto("ObjectId") } }.IsValid());
            // An exact duplicate key makes the property set invalid.
            Assert.False(new SubscriptionPropertiesDto { Properties = new List<SubscriptionPropertyDto> { new SubscriptionPropertyDto("A"), new SubscriptionPropertyDto("A") } }.IsValid());

            var property = new SubscriptionPropertyDto("A", "v");
            // Adding to the Values list directly gets past the setter's null check, so IsValid
            // must catch the null value itself.
            property.Values.Add(null);
            Assert.False(new SubscriptionPropertiesDto { Properties = new List<SubscriptionPropertyDto> { property } }.IsValid());
        }

        [Fact]
        public void PropertyRefusesNulls()
        {
            var property = new SubscriptionPropertyDto();
            // A new property starts with an empty key and an empty value list.
            Assert.Equal("", property.PropertyKey);
            Assert.Empty(property.Values);
            Assert.Throws<ArgumentNullException>(() => property.PropertyKey = null);
            Assert.Throws<ArgumentNullException>(() => property.Values = null);
            // The Values setter also refuses a list that contains a null.
            Assert.Throws<ArgumentNullException>(() => property.Values = new List<string> { "a", null });
            Assert.Throws<ArgumentNullException>(() => new SubscriptionPropertyDto(null, "v"));
            Assert.Throws<ArgumentNullException>(() => new SubscriptionPropertyDto((SubscriptionPropertyDto)null));

            // The copy constructor takes both the key and the values from the source.
            var copy = new SubscriptionPropertyDto(new SubscriptionPropertyDto("K", "v"));
            Assert.Equal("K", copy.PropertyKey);
            Assert.Equal(new[] { "v" }, copy.Values);
        }
    }
}
