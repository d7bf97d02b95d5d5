/*
 * View model for a scheduled report-generation task whose report part is the extended
 * incidents-based settings view model. The base class receives the task settings, the task-name
 * uniqueness check and the resource provider. This class only adds the report settings view model
 * and the help topic IDs for the common, additional and schedule tabs.
 */
using System;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    public class DlpIncidentsBasedReportTaskExtendedSettingsViewModel : DlpReportGenerationTaskSettingsViewModelBase
    {
        private DlpIncidentsBasedReportExtendedSettingsViewModel _reportSettings;

        private string _commonTabHelpTopicId;
        private string _additionalTabHelpTopicId;
        private string _scheduleTabHelpTopicId;

        /// <summary>
        /// Takes a report settings view model that the caller has already built, rather than
        /// creating one. The name predicate and the resource provider are only passed to the base.
        /// </summary>
        public DlpIncidentsBasedReportTaskExtendedSettingsViewModel(
            Predicate<string> isTaskNameUnique,
            IDlpReportGenerationTaskSettings reportTaskSettings,
            DlpIncidentsBasedReportExtendedSettingsViewModel reportSettingsViewModel,
            IResourceProvider resourceProvider,
            string commonTabHelpTopicId,
            string additionalTabHelpTopicId,
            string scheduleTabHelpTopicId) : base(reportTaskSettings, isTaskNameUnique, resourceProvider)
        {
            this.ReportSettings = reportSettingsViewModel;
            this.CommonTabHelpTopicId = commonTabHelpTopicId;
            this.AdditionalTabHelpTopicId = additionalTabHelpTopicId;
            this.ScheduleTabHelpTopicId = scheduleTabHelpTopicId;
        }

        /// <summary>
        /// Unlike the help topic properties, this setter is public, so the report settings view
        /// model can be swapped after construction. No change notification is raised when that
        /// happens.
        /// </summary>
        public DlpIncidentsBasedReportExtendedSettingsViewModel ReportSettings 
        {
            get { return _reportSettings; }
            set { _reportSettings = value; }
        }

        public string CommonTabHelpTopicId
        {
            get { return _commonTabHelpTopicId; }
            private set { _commonTabHelpTopicId = value; }
        }

        public string AdditionalTabHelpTopicId
        {
            get { return _additionalTabHelpTopicId; }
            private set { _additionalTabHelpTopicId = value; }
        }

        public string ScheduleTabHelpTopicId
        {
            get { return _scheduleTabHelpTopicId; }
            private set { _scheduleTabHelpTopicId = value; }
        }
    }
}
