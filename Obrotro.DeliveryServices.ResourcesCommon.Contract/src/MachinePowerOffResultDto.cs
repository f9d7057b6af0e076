using System;
using System.Xml.Serialization;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// The power off result dto.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName="machinepoweroff", Namespace=Namespace)]
    public class MachinePowerOffResultDto
    {
        /// <summary>
        /// The machine power off result dto namespace.
        /// </summary>
        internal const string Namespace = "http://obrotro.com/delivery-services/1-0/machinepoweroff";

        /// <summary>
        /// The status.
        /// </summary>
        [XmlAttribute(AttributeName = "status")]
        public MachinePowerOffStatus Status { get; set; }

        /// <summary>
        /// The error id.
        /// </summary>
        [XmlElement(ElementName = "errorid")]
        public string ErrorId { get; set; }

        /// <summary>
        /// The error id specified.
        /// </summary>
        [XmlIgnore]
        public bool ErrorIdSpecified
        {
            // XmlSerializer treats a public bool named after a member plus "Specified" as the
            // switch that decides whether that member is written.
            get
            {
                // A null ErrorId leaves the errorid element out of the output entirely, so a
                // success result serializes as just the status attribute.
                return ErrorId != null;
            }
        }

        /// <summary>
        /// The machine power off enumerations.
        /// </summary>
        [Serializable]
        public enum MachinePowerOffStatus
        {
            /// <summary>
            /// The success.
            /// </summary>
            [XmlEnum(Name="success")] Success = 1,

            /// <summary>
            /// The failure.
            /// </summary>
            [XmlEnum(Name="failure")] Failure = 2
        }

        /// <summary>
        /// The create successful power off result.
        /// </summary>
        /// <returns>The <see cref="MachinePowerOffResultDto"/></returns>
        public static MachinePowerOffResultDto CreateSuccessfulPowerOffResult()
        {
            // ErrorId stays null here, so ErrorIdSpecified is false and no errorid element is
            // written.
            return new MachinePowerOffResultDto { Status = MachinePowerOffStatus.Success };
        }

        /// <summary>
        /// The create failed power off result.
        /// </summary>
        /// <param name="errorId">The error id.</param>
        /// <returns>The <see cref="MachinePowerOffResultDto"/></returns>
        public static MachinePowerOffResultDto CreateFailedPowerOffResult(string errorId)
        {
            // Passing a null errorId still gives status="failure" but writes no errorid element.
            return new MachinePowerOffResultDto { Status = MachinePowerOffStatus.Failure, ErrorId = errorId };
        }
    }
}
