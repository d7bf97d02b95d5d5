/*
 * Converts a TimeZoneInfo to and from a subset that holds its serialized string. It also builds a
 * ChangingTimeZoneCurrentTimeProviderDecorator around the injected time provider, using a zone
 * restored from such a subset.
 */
using System;
using Enterprise.Common;

namespace Enterprise.Configuration.Subsets.Scheduling
{
	public sealed class TimeZoneInfoSubsetManager :
		ITimeZoneInfoSubsetManager
	{
		private readonly IObjectCreator _objectCreator;
		private readonly ICurrentTimeProvider _currentTimeProvider;

		public TimeZoneInfoSubsetManager(IObjectCreator objectCreator, ICurrentTimeProvider currentTimeProvider)
		{
			this._objectCreator = objectCreator;
			this._currentTimeProvider = currentTimeProvider;
		}

		#region ITimeZoneInfoSubsetManager members

		public ITimeZoneInfoSubset GetTimeZoneSubset(TimeZoneInfo timeZoneInfo)
		{
			var result = this._objectCreator.CreateObject<ITimeZoneInfoSubset>();
			// The serialized string carries the zone's adjustment rules as well as its id, so
			// FromSerializedString can rebuild the zone without looking it up on the local
			// machine.
			result.SerializedTimeZoneInfo = timeZoneInfo.ToSerializedString();
			return result;
		}

		public TimeZoneInfo GetTimeZoneFromSubset(ITimeZoneInfoSubset serverTimeZone)
		{
			return TimeZoneInfo.FromSerializedString(serverTimeZone.SerializedTimeZoneInfo);
		}

		public ICurrentTimeProvider GetTimeProviderForTimeZone(ITimeZoneInfoSubset timeZone)
		{
			// Each call parses the zone string again and creates a new decorator.
			return new ChangingTimeZoneCurrentTimeProviderDecorator(this._currentTimeProvider, this.GetTimeZoneFromSubset(timeZone));
		}

		#endregion ITimeZoneInfoSubsetManager members
	}
}
