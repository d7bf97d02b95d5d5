/*
 * Builds KPI report task settings view models. Each CreateViewModel call takes the task's
 * DlpReportSettings and turns them into a notification view model through the delegate stored at
 * construction. It then passes that view model, together with the task settings, the
 * name-uniqueness predicate and the shared resource provider, to a new task view model.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi
{
    public class DlpKpiReportViewModelFactory : ITaskViewModelFactory<IDlpKpiReportGenerationTaskSettings, DlpKpiReportTaskSettingsViewModel>
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly Func<ICommonDlpReportSettings, DlpReportsNotificationSettingsViewModel> _createNotificationSettingsViewModel;

        public DlpKpiReportViewModelFactory(IResourceProvider resourceProvider, Func<ICommonDlpReportSettings, DlpReportsNotificationSettingsViewModel> createNotificationSettingsViewModel)
        {
            _resourceProvider = resourceProvider;
            _createNotificationSettingsViewModel = createNotificationSettingsViewModel;
        }

        public DlpKpiReportTaskSettingsViewModel CreateViewModel(Predicate<string> isTaskNameUnique, IDlpKpiReportGenerationTaskSettings taskSettings)
        {
            return new DlpKpiReportTaskSettingsViewModel(taskSettings, 
                                                         isTaskNameUnique, 
                                                         _resourceProvider,
                                                         _createNotificationSettingsViewModel(taskSettings.DlpReportSettings));
        }
    }
}
