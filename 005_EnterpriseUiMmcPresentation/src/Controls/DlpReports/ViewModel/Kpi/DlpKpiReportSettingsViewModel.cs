/*
 * Holds the settings view model for a KPI report: the common report settings, a supplied period
 * view model, and a notification view model. The constructor builds the notification view model by
 * passing those same settings to a caller-given delegate.
 */
using System;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi
{
    public class DlpKpiReportSettingsViewModel : ValidationViewModelBase
    {
        private readonly ICommonDlpReportSettings _model;
       
        public DlpKpiReportSettingsViewModel(ICommonDlpReportSettings model, 
            DlpReportPeriodViewModel dlpReportPeriodViewModel, 
            Func<ICommonDlpReportSettings, DlpReportsNotificationSettingsViewModel> dlpReportsNotificationSettingsViewModelCreator)
        {
            _model = model;
            ReportPeriod = dlpReportPeriodViewModel;
            // Model reads _model, so the field must be assigned before this call; otherwise the
            // delegate would receive null.
            NotificationSettings = dlpReportsNotificationSettingsViewModelCreator(Model);
        }



        public ICommonDlpReportSettings Model
        {
            get { return _model; }
        }

        public DlpReportPeriodViewModel ReportPeriod { get; private set; }

        public DlpReportsNotificationSettingsViewModel NotificationSettings { get; private set; }
    }
}
