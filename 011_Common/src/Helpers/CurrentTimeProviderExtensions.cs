using System;
using System.Threading;
using Enterprise.Common;

namespace Common.Helpers
{
	/// <summary>
	/// Class contains extension methods for <see cref="ICurrentTimeProvider"/>
	/// </summary>
	public static class CurrentTimeProviderExtensions
	{
		/// <summary>
		/// Wait for period starting from current time
		/// </summary>
		public static void Wait(this ICurrentTimeProvider currentTimeProvider, TimeSpan period)
		{
			// The deadline is fixed once, so a period of zero or less returns without sleeping.
			DateTime upTo = currentTimeProvider.GetCurrentUtcTime() + period;

			while (currentTimeProvider.GetCurrentUtcTime() < upTo)
			{
				// Polls every 50 ms, so the wait can overrun the deadline by up to about one poll
				// interval.
				Thread.Sleep(50);
			} 
		}
	}
}
