using System;
using System.Runtime.Serialization;

namespace Enterprise.Common
{
	/// <summary>
	/// A time zone passed to a service: the zone's own serialized form, with its adjustment rules.
	/// </summary>
	[DataContract]
	public sealed class SerializableTimeZoneInfo
	{
		public SerializableTimeZoneInfo(TimeZoneInfo timeZoneInfo)
		{
			SerializedTimeZoneInfo = timeZoneInfo.ToSerializedString();
		}

		[DataMember]
		public string SerializedTimeZoneInfo { get; private set; }
	}
}
