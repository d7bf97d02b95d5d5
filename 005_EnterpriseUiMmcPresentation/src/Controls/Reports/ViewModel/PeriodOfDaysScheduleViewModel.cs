/*
 * Wraps a period-of-days schedule and writes every edit straight into it, raising change
 * notifications for the bound view.
 */
using System;
using Enterprise.Configuration.Subsets.Scheduling;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel
{
    /// <summary>
    /// Edits a period-of-days schedule in place: every how many days, and at what time of day (to the minute).
    /// </summary>
    public sealed class PeriodOfDaysScheduleViewModel : ViewModelBase
    {
        private readonly IPeriodOfDaysSchedule _schedule;

        public PeriodOfDaysScheduleViewModel(IPeriodOfDaysSchedule schedule)
        {
            _schedule = schedule;
        }

        public int PeriodOfDaysScheduleLength
        {
            get { return _schedule.PeriodOfDaysScheduleLength; }
            set
            {
                _schedule.PeriodOfDaysScheduleLength = value;
                InvokePropertyChanged(() => PeriodOfDaysScheduleLength);
            }
        }

        public TimeSpan TimeOfDay
        {
            // Seconds are always zero here, since the schedule keeps only hour and minute.
            get { return new TimeSpan(_schedule.Hour, _schedule.Minute, 0); }
            set
            {
                // Only the Hours and Minutes components are kept. A value of 1 day 02:30:45 stores
                // hour 2 and minute 30, dropping the day and the seconds.
                _schedule.Hour = value.Hours;
                _schedule.Minute = value.Minutes;
                InvokePropertyChanged(() => TimeOfDay);
            }
        }
    }
}
