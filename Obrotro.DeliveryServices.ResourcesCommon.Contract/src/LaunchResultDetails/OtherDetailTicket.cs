using System;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.LaunchResultDetails
{
    /// <summary>
    /// The ticket of an other detail, with the credentials it is issued for.
    /// </summary>
    [Serializable]
    public class OtherDetailTicket
    {
        /// <summary>
        /// XmlSerializer needs this constructor.
        /// </summary>
        public OtherDetailTicket()
        {
        }

        public OtherDetailTicket(string ticket, string username, string password, string domain)
        {
            Ticket = ticket;
            Username = username;
            Password = password;
            Domain = domain;
        }

        [XmlText]
        public string Ticket { get; set; }

        [XmlAttribute("username")]
        public string Username { get; set; }

        [XmlAttribute("password")]
        public string Password { get; set; }

        [XmlAttribute("domain")]
        public string Domain { get; set; }
    }
}
