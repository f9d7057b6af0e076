using System;
using System.Xml.Serialization;
using Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects.LaunchResultDetails;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
	/// <summary>
	/// Class represents the result of the launch process for a particular request to launch a resource.
	/// </summary>
	[Serializable]
	[XmlRoot(ElementName = RootElement, Namespace = LaunchResultNamespace)]
	public class LaunchResultDto
	{
		/// <summary>
		/// These names fix the XML wire format through the attributes below. Changing any of them
		/// breaks documents written with the old names.
		/// </summary>
		internal const string LaunchResultNamespace = "http://obrotro.com/delivery-services/1-0/launch";
		internal const string RootElement = "launch";
	    internal const string LaunchResultElement = "result";
	    internal const string StatusElement = "status";

		/// <summary>
		/// Status of the launch process.
		/// </summary>
		[Serializable]
		public enum LaunchStatus
		{
			/// <summary>
			/// Success will only be returned if the CDF was successfully launched.  This application requires the application
			/// to handle the CDF or to launch the CDF through a DLL found in the BaseLaunchUri.
			/// </summary>
			[XmlEnum("success")]
			Success = 1,

			/// <summary>
			/// The launch process had an error (perhaps intermittent), retrying the launch process may succeed.
			/// </summary>
			[XmlEnum("retry")]
			Retry = 2,

			/// <summary>
			/// The launch process failed.
			/// </summary>
			[XmlEnum("failure")]
			Failure = 3
		}

		/// <summary>
		/// Status of the launch process.
		/// </summary>
		[XmlAttribute(AttributeName = StatusElement)]
		public LaunchStatus Status { get; set; }

		/// <summary>
		/// Details associated with a status.
		/// </summary>
		[XmlElement(ElementName = LaunchResultElement)]
		public LaunchResultDetailDto ResultDetail { get; set; }

		public bool Equals(LaunchResultDto other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return EqualsWithNulls(other.Status, Status) && EqualsWithNulls(other.ResultDetail, ResultDetail);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// This is an exact type match, so an instance of a derived type never equals a
			// LaunchResultDto.
			if (obj.GetType() != typeof (LaunchResultDto))
			{
				return false;
			}
			return Equals((LaunchResultDto) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Unchecked lets the multiply wrap instead of throwing. For example, Retry with no
				// detail gives 2*397 = 794. Equal instances hash alike only if
				// LaunchResultDetailDto keeps its hash consistent with its Equals.
				return (Status.GetHashCode()*397) ^ (ResultDetail != null ? ResultDetail.GetHashCode() : 0);
			}
		}

		/// <summary>
		/// Two nulls count as equal. Value-type arguments such as Status are boxed and compared
		/// with Equals.
		/// </summary>
		private static bool EqualsWithNulls(Object value1, Object value2)
		{
			return value1 == null ? value2 == null : value1.Equals(value2);
		}
	}
}
