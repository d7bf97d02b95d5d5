/*
 * Holds the initialization shared by the DLP report task initializers. Derived classes call
 * InitializeCommonDlpReportsTasksSettings first, then assign their own report settings to the same
 * task.
 */
#region Using Directives

using System;

using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Tasks;
using Enterprise.Common.Localizing;

#endregion

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model
{
    public abstract class DlpReportTaskSettingsInitializerBase
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly DlpReportType _reportType;

        protected DlpReportTaskSettingsInitializerBase(IResourceProvider resourceProvider, DlpReportType reportType)
        {
            this._resourceProvider = resourceProvider;
            this._reportType = reportType;
        }

        protected void InitializeCommonDlpReportsTasksSettings(IDlpReportGenerationTaskSettings taskSettings)
        {
            // Each call produces a fresh GUID string, so tasks initialized by the same initializer
            // do not share an Id.
            taskSettings.Id = Guid.NewGuid().ToString();
            taskSettings.IsEnabled = true;
            // A new name creator is built on each call from the stored resource provider.
            taskSettings.Name = new ReportGenerationTaskNameCreator(this._resourceProvider).CreateNewTaskName();

            // The schedule object already on the task is filled with defaults; no new schedule
            // object is assigned here.
            ReportGenerationTaskScheduleSettingsInitializer.FillInDefaultSchedule(taskSettings.ReportGenerationTaskScheduleSettings);
            taskSettings.ReportType = this._reportType;
        }
    }
}
