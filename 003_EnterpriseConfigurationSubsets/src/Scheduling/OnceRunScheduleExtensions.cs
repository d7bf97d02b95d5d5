/*
 * Stores and reads the day of a one-time schedule. SetRunDate keeps only the date part and tags it
 * as UTC. GetLocalRunTime requires that tag and combines the date with Hour and Minute as local
 * time.
 */
using System;
using Enterprise.Common;

namespace Enterprise.Configuration.Subsets.Scheduling
{
	public static class OnceRunScheduleExtensions
	{
		public static void SetRunDate(this IOnceRunSchedule onceRunSchedule, DateTime date)
		{
			AdvancedGuard.CheckValuesNotNull(new { onceRunSchedule });
			onceRunSchedule.RunDate = DateTime.SpecifyKind(date, DateTimeKind.Utc).Date;
		}

		public static DateTime GetLocalRunTime(this IOnceRunSchedule onceRunSchedule)
		{
			AdvancedGuard.CheckValuesNotNull(new { onceRunSchedule });
			Guard.CheckTrue(onceRunSchedule.RunDate.Kind == DateTimeKind.Utc,
											   () =>
											   new NotSupportedException("RunDate for 'run once' schedule must be specified in UTC"));
			// The date parts are reused without any zone conversion. A run date on the 5th with
			// Hour 14 and Minute 30 gives 14:30 local time on the 5th, with seconds set to zero.
			return new DateTime(onceRunSchedule.RunDate.Year, onceRunSchedule.RunDate.Month, onceRunSchedule.RunDate.Day, onceRunSchedule.Hour, onceRunSchedule.Minute, 0, DateTimeKind.Local);
		}
	}
}
