#region

using System;
using System.Xml.Serialization;

#endregion

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// DTO for containing details associated to hosted virtual machine.
    /// </summary>
    [Serializable]
    public class DesktopInfoDto
    {
        /// <summary>
        /// Gets or sets the hostname.
        /// </summary>
        [XmlElement("hostname", Order = 1)]
        public string Hostname { get; set; }

        /// <summary>
        /// Gets a value indicating whether the Hostname property has been specified.
        /// </summary>
        [XmlIgnore]
        public bool HostnameSpecified
        {
            // XmlSerializer leaves out hostname when it is null; an empty string is still written
            // as an empty element.
            get { return Hostname != null; }
        }

        /// <summary>
        /// Gets or sets the desktop assignment type - 
        /// specifies if the  desktop is temporarily assigned to 
        /// a single user (e.g., join a pool of desktops), or permanently 
        /// assigned to a users (1:1 user:desktop assignment) etc.
        /// </summary>
        [XmlElement("assignmenttype", Order = 2)]
        public DesktopAssignmentTypeDto? AssignmentType { get; set; }

        /// <summary>
        /// Gets a value indicating whether the AssignmentType property has been specified.
        /// </summary>
        [XmlIgnore]
        public bool AssignmentTypeSpecified
        {
            // Lets XmlSerializer leave out assignmenttype when it has no value.
            get { return AssignmentType.HasValue; }
        }

        #region Clone

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // Copying the fields gives a full copy: the string is immutable and the nullable enum
            // is a value, so clone and source share nothing mutable.
            return new DesktopInfoDto
                                       {
                                           Hostname = Hostname, 
                                           AssignmentType = AssignmentType
                                       };
        }

        #endregion
    }
}
