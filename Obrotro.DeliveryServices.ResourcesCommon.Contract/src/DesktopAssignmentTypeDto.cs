using System;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// How a hosted desktop is assigned to its user.
    /// </summary>
    [Serializable]
    public enum DesktopAssignmentTypeDto
    {
        /// <summary>
        /// Temporarily assigned to a single user, for example from a pool of desktops.
        /// </summary>
        [XmlEnum("temporary")]
        Temporary,

        /// <summary>
        /// Permanently assigned to a user (1:1 user:desktop assignment).
        /// </summary>
        [XmlEnum("permanent")]
        Permanent
    }
}
