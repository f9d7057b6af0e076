#region

using System;
using System.Xml.Serialization;

#endregion

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Contains information about the assigned desktop.
    /// </summary>
    [XmlRoot(ElementName = "assigndesktop", Namespace = Namespace)]
    [Serializable]
    public class AssignDesktopResultDto
    {
        /// <summary>
        /// The enum has no member for 0, so XmlSerializer cannot write a result whose Status was
        /// never set.
        /// </summary>
        public static AssignDesktopResultDto CreateSuccessfulResult(string netbiosName)
        {
            return new AssignDesktopResultDto() { Status = AssignDesktopStatus.Success, NetbiosName = netbiosName };
        }

        public static AssignDesktopResultDto CreateFailedResult(string errorId)
        {
            // NetbiosName stays null, so the XML carries only status and errorid.
            return new AssignDesktopResultDto() { Status = AssignDesktopStatus.Failure, ErrorId = errorId };
        }

        #region Fields

        /// <summary>
        /// Namespace of the root element; documents in any other namespace do not deserialize into
        /// this type.
        /// </summary>
        internal const string Namespace = "http://obrotro.com/delivery-services/1-0/assigndesktop";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the machine name
        /// </summary>
        [XmlAttribute(AttributeName = "netbiosname")]
        public string NetbiosName { get; set; }

        /// <summary>
        /// The assign desktop operation status
        /// </summary>
        [XmlAttribute(AttributeName = "status")]
        public AssignDesktopStatus Status { get; set; }

        ///<summary>
        /// Gets or sets the desktop assign error reason
        /// </summary>
        [XmlElement(ElementName = "errorid")]
        public string ErrorId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the ErrorId property has been specified.
        /// </summary>
        [XmlIgnore]
        public bool ErrorIdSpecified
        {
            // XmlSerializer reads this through the Specified naming rule; an empty ErrorId still
            // counts as set and writes an empty errorid.
            get { return ErrorId != null; }
        }
        #endregion

        /// <summary>
        /// The assign desktop operation status
        /// </summary>
        [Serializable]
        public enum AssignDesktopStatus
        {
            /// <summary>
            /// Session assign operation is successful.
            /// </summary>
            [XmlEnum(Name = "success")]
            Success = 1,

            /// <summary>
            /// Session assign operation failed.
            /// </summary>
            [XmlEnum(Name = "failure")]
            Failure = 2
        }
    }
}
