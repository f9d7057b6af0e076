/*
 * Defines an XML contract for a collection of endpoints: a media type constant and a serializable
 * root element whose child elements map to a list, with a copy method.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.Mvc.Contract
{
	public static class MimeTypes
	{
		public const string EndPointsContentType = "application/vnd.obrotro.endpoints+xml";
	}

    [Serializable]
    [XmlRoot(ElementName = "endpoints",
             Namespace = EndpointsNamespace)]
    public class EndpointsDto : ICloneable
    {
        public const string EndpointsNamespace = "http://obrotro.com/deliveryservices/1-0/endpoints";

        /// <summary>
        /// Each list item is written as its own repeated element directly under the root, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement(EndpointDto.RootElement)]
        public List<EndpointDto> Endpoints { get; set; }

        public object Clone()
        {
            EndpointsDto endpointsDto = new EndpointsDto();
            // Copies the list so adding or removing items on either object leaves the other
            // unchanged; the items themselves are shared. A null list stays null.
            endpointsDto.Endpoints = Endpoints != null ? new List<EndpointDto>(Endpoints) : null;
            return endpointsDto;
        }
    }
}
