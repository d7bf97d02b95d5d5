using System;
using System.Linq.Expressions;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    /// <summary>
    /// Represents a view model for configuring a report generation task.
    /// </summary>
    public abstract class DlpReportGenerationTaskSettingsViewModelBase : ValidationViewModelBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reportTaskSettings">Task settings.</param>
        /// <param name="isTaskNameUnique">Predicate instance that checks if task name is unique.</param>
        /// <param name="resourceProvider">Resources provider.</param>
        protected DlpReportGenerationTaskSettingsViewModelBase(IDlpReportGenerationTaskSettings reportTaskSettings, 
            Predicate<string> isTaskNameUnique, IResourceProvider resourceProvider)
        {
            // All properties write through to this settings object, so the caller sees every edit
            // without a separate save step.
            _reportTaskSettings = reportTaskSettings;
            // The schedule view model wraps the task's own schedule settings, so schedule edits
            // land directly in the task settings.
            Schedule = new ScheduleViewModel(_reportTaskSettings.ReportGenerationTaskScheduleSettings, false);
            // The name is valid only when the supplied predicate returns true. If it does not, the
            // localized message asking for a unique task name is shown.
            AddValidatedProperty(() => ReportName, () => isTaskNameUnique(ReportName), 
                EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_TaskEnterUniqueName(resourceProvider));
        }

        /// <summary>
        /// Gets or sets the report task name.
        /// </summary>
        public string ReportName
        {
            get
            {
                return _reportTaskSettings.Name;
            }
            set
            {
                // Whitespace is normalized before storing, so the getter, the uniqueness check and
                // the saved task all see the normalized name rather than the typed text.
                _reportTaskSettings.Name = value.NormalizeWhiteSpaces();
                InvokePropertyChanged<string>(() => ReportName);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the report task is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _reportTaskSettings.IsEnabled;
            }
            set
            {
                // The change is stored in the task settings, then the view is notified so bound
                // controls update.
                _reportTaskSettings.IsEnabled = value;
                InvokePropertyChanged<bool>(() => IsEnabled);
            }
        }

        /// <summary>
        /// Schedule settings.
        /// </summary>
        public ScheduleViewModel Schedule { get; private set; }

        private readonly IDlpReportGenerationTaskSettings _reportTaskSettings;
    }
}
