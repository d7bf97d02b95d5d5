/*
 * Formats a report period as UTC date text chosen by its length: a single date for a day, or a
 * start-to-end range for a week or a month.
 */
using System;
using Configuration.SecurityForExchange.Statistics;
using Enterprise.Common;

namespace Common.Statistics
{
	public static class PeriodFormattingUtility
	{
		public static T SelectWithLength<T>( ReportTimeFrameLength length, Func<T> dayFunc, Func<T> weekFunc, Func<T> monthFunc )
		{
			switch( length )
			{
				case ReportTimeFrameLength.Day:
					return dayFunc();
				case ReportTimeFrameLength.Week:
					return weekFunc();
				case ReportTimeFrameLength.Month:
					return monthFunc();
				default:
					// Any other length value, such as an unnamed value cast to the enum, throws
					// instead of picking a branch.
					throw new ArgumentException( string.Format( "length has unknown value of {0}", length ) );
			}
		}

		public static string GetTimeFrame( DateTimeOffset from, ReportTimeFrameLength length, IFormatProvider regionalSettingsProvider )
		{
			AdvancedGuard.CheckValuesNotNull( new { regionalSettingsProvider } );
			// Converts to UTC before formatting, so the day shown can differ from the day in the
			// original offset.
			Func<DateTimeOffset, string> dateFormatter = dateTime => string.Format( "{0} (UTC)", FormatPeriodBoundary( dateTime.ToUniversalTime(), regionalSettingsProvider ) );
			Func<DateTimeOffset, DateTimeOffset, string> formatPeriod = ( start, end ) => string.Format( "{0} - {1}", dateFormatter( start ), dateFormatter( end ) );
			// A week ends six days after from, giving seven days inclusive; a month ends thirty
			// days after from, not at a calendar month end.
			return SelectWithLength( length,
				                         () => dateFormatter( from ),
				                         () => formatPeriod( from, from.AddDays( 6 ) ),
				                         () => formatPeriod( from, from.AddDays( 30 ) ) );
		}

		private static string FormatPeriodBoundary( DateTimeOffset value, IFormatProvider regionalSettingsProvider )
		{
			return string.Format( regionalSettingsProvider, "{0:dd MMM yyyy}", value );
		}
	}
}
