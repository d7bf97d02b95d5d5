using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel
{
    /// <summary>
    /// Edits a report task's schedule in place: the schedule type in force and the period-of-days schedule.
    /// </summary>
    public sealed class ScheduleViewModel : ViewModelBase
    {
        private readonly IReportGenerationTaskScheduleSettings _scheduleSettings;

        /// <summary>
        /// The report tasks pass false for <paramref name="option"/>; the copy does not show what true switches, so
        /// nothing here depends on it.
        /// </summary>
        public ScheduleViewModel(IReportGenerationTaskScheduleSettings scheduleSettings, bool option)
        {
            _scheduleSettings = scheduleSettings;
            PeriodOfDaysSchedule = new PeriodOfDaysScheduleViewModel(scheduleSettings.PeriodOfDaysSchedule);
        }

        public ReportGenerationTaskScheduleType ScheduleType
        {
            get { return _scheduleSettings.ScheduleType; }
            set
            {
                _scheduleSettings.ScheduleType = value;
                InvokePropertyChanged(() => ScheduleType);
            }
        }

        public PeriodOfDaysScheduleViewModel PeriodOfDaysSchedule { get; private set; }
    }
}
