/*
 * Builds the view model for editing an incident-based DLP report's settings from one bundle of
 * constructor arguments. The arguments class carries the settings, ready-made period and
 * category-filter view models, and a creator delegate. The constructor stores the settings first
 * and then passes them to that delegate, so the notification view model is built over the same
 * settings object. Every exposed member is set once, in the constructor.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
    public class DlpIncidentsBasedReportSettingsViewModel : ValidationViewModelBase
    {
        private readonly IDlpIncidentsBasedReportSettings _reportSettings;

        public DlpIncidentsBasedReportSettingsViewModel(
            DlpIncidentsBasedReportSettingsViewModelArguments arguments)
        {
            _reportSettings = arguments.ReportSettings;
            ReportPeriod = arguments.DlpReportPeriodViewModel;
            CategoriesFilter = arguments.CategoriesFilterViewModel;
            // ReportSettings reads _reportSettings, so the field must be assigned above this call;
            // running this step first would hand the creator null.
            NotificationSettings = 
                arguments.DlpReportsNotificationSettingsViewModelCreator(ReportSettings);
        }

        public IDlpIncidentsBasedReportSettings ReportSettings
        {
            get { return _reportSettings; }
        }

        public DlpReportPeriodViewModel ReportPeriod { get; private set; }

        public DlpCategoriesFilterViewModel CategoriesFilter { get; private set; }

        public DlpReportsNotificationSettingsViewModel NotificationSettings { get; private set; }
    }

    /// <summary>
    /// Parameter object that groups the four dependencies, so the view model's constructor needs
    /// only one argument.
    /// </summary>
    public class DlpIncidentsBasedReportSettingsViewModelArguments
    {
        public DlpIncidentsBasedReportSettingsViewModelArguments(
            IDlpIncidentsBasedReportSettings reportSettings, 
            DlpReportPeriodViewModel dlpReportPeriodViewModel,
            DlpCategoriesFilterViewModel categoriesFilterViewModel,
            Func<IDlpIncidentsBasedReportSettings, DlpReportsNotificationSettingsViewModel> dlpReportsNotificationSettingsViewModelCreator)
        {
            ReportSettings = reportSettings;
            DlpReportPeriodViewModel = dlpReportPeriodViewModel;
            CategoriesFilterViewModel = categoriesFilterViewModel;
            DlpReportsNotificationSettingsViewModelCreator = dlpReportsNotificationSettingsViewModelCreator;
        }

        public IDlpIncidentsBasedReportSettings ReportSettings { get; private set; }
        public DlpReportPeriodViewModel DlpReportPeriodViewModel { get; private set; }
        public DlpCategoriesFilterViewModel CategoriesFilterViewModel { get; private set; }
        /// <summary>
        /// Caller-supplied logic that builds the notification view model from the settings; it is
        /// invoked once, in the view model's constructor.
        /// </summary>
        public Func<IDlpIncidentsBasedReportSettings, DlpReportsNotificationSettingsViewModel>
            DlpReportsNotificationSettingsViewModelCreator { get; private set; }
    }
}
