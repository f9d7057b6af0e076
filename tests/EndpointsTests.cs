/*
 * Checks that the endpoint contract types write to XML and read back intact. It also checks that
 * Clone gives a copy its own endpoint list and capability lists instead of sharing the original's.
 */
using System.Collections.Generic;
using Obrotro.DeliveryServices.Mvc.Contract;
using Xunit;

namespace Obrotro.Tests
{
    public class EndpointsTests
    {
        [Fact]
        public void EndpointsWriteAndReadBackAsXml()
        {
            var endpoints = new EndpointsDto
            {
                Endpoints = new List<EndpointDto>
                {
                    new EndpointDto { Id = "auth", Url = "https://store.example/auth", Capabilities = new List<string> { "tokens", "logon" } },
                    new EndpointDto { Id = "bare", Url = "https://store.example/bare" },
                },
            };

            string xml = Xml.Write(endpoints);
            // The id is written as an attribute and each capability as its own element. The
            // endpoint without capabilities must still round-trip.
            Assert.Contains("<endpoint id=\"auth\">", xml);
            Assert.Contains("<capability>logon</capability>", xml);
            var read = Xml.Read<EndpointsDto>(xml);

            Assert.Equal(2, read.Endpoints.Count);
            Assert.Equal("auth", read.Endpoints[0].Id);
            Assert.Equal("https://store.example/auth", read.Endpoints[0].Url);
            Assert.Equal(new[] { "tokens", "logon" }, read.Endpoints[0].Capabilities);
            Assert.Equal("https://store.example/bare", read.Endpoints[1].Url);
        }

        [Fact]
        public void CloneGivesTheCopyItsOwnLists()
        {
            var endpoint = new EndpointDto { Id = "a", Url = "u", Capabilities = new List<string> { "c" } };
            var endpoints = new EndpointsDto { Endpoints = new List<EndpointDto> { endpoint } };

            // Adding to the copy's list leaves the original with its single endpoint, so the list
            // itself was copied and not shared.
            var copy = (EndpointsDto)endpoints.Clone();
            copy.Endpoints.Add(new EndpointDto());
            Assert.Single(endpoints.Endpoints);

            var endpointCopy = (EndpointDto)endpoint.Clone();
            // The same holds one level down: a cloned endpoint's capabilities can grow without
            // touching the original's.
            endpointCopy.Capabilities.Add("d");
            Assert.Equal(new[] { "c" }, endpoint.Capabilities);
            Assert.Equal("u", endpointCopy.Url);

            // Null lists stay null in a clone instead of becoming empty.
            Assert.Null(((EndpointsDto)new EndpointsDto().Clone()).Endpoints);
            Assert.Null(((EndpointDto)new EndpointDto().Clone()).Capabilities);
        }
    }
}
