/*
 * Extension method that writes default values into a report schedule. The type is set to weekly
 * with Monday as a chosen day. The period length and the monthly day of month are both set to 1.
 */
using System;

using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Scheduling;
using Enterprise.Configuration.Subsets.Statistics;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model
{
	public static class ReportGenerationTaskScheduleSettingsInitializer
	{
		public static void FillInDefaultSchedule(this IReportGenerationTaskScheduleSettings scheduleSettings)
		{
			scheduleSettings.ScheduleType = ReportGenerationTaskScheduleType.Weekly;

			scheduleSettings.WeeklySchedule.SpecifiedDaysOfWeek.Add(DayOfWeek.Monday);

			scheduleSettings.PeriodOfDaysSchedule.PeriodOfDaysScheduleLength = 1;

			scheduleSettings.MonthlySchedule.DayOfMonth = 1;
		}
	}
}
