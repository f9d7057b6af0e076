#region using

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.LaunchResultDetails
{
    /// <summary>
    /// Represents the address detail which cannot be classified as either HDX,ART or DTLS (see descriptions in <see cref="LaunchResultDto.Detail.Address" /> ).
    /// For example, the policy we support for third party app access is "http://(target_agent_host_name)" and the target_agent_host_name will 
    /// be the the URL for third party application. <br />
    /// For launch result to other details Address anchor is mandatory and one or more. Ticket is applicable only when the resource access is controlled by ST like NetScaler Gateway.
    /// </summary>
    [Serializable]
    public class OtherDetail
    {
        /// <summary>
        /// XmlSerializer needs this constructor; Ticket and Addresses then stay null until the XML
        /// fills them.
        /// </summary>
        public OtherDetail()
        {
        }

        public OtherDetail(string addressName, string addressValue, string ticketValue, string username, string password, string domain)
        {
            // A ticket is always created, even when ticketValue is null.
            Ticket = new OtherDetailTicket(ticketValue, username, password, domain);
            // Exactly one address; Order puts addresses before ticket in the XML.
            Addresses = new List<OtherDetailAddress> {new OtherDetailAddress(addressName, addressValue)};
        }

        /// <summary>
        /// Gets or sets the ticket.
        /// </summary>
        [XmlElement(ElementName = "ticket", Order = 2)]
        public OtherDetailTicket Ticket { get; set; }

        /// <summary>
        /// Gets or sets the addresses.
        /// </summary>
        [XmlArray(ElementName = "addresses", Order = 1)]
        [XmlArrayItem(ElementName = "address")]
        public List<OtherDetailAddress> Addresses { get; set; }
    }
}
