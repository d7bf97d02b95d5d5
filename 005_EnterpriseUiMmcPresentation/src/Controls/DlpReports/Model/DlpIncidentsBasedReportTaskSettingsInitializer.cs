/*
 * Prepares a newly created incidents-based DLP report generation task. The shared base step first
 * fills the Id, enabled flag, name, default schedule and report type. A factory supplied by the
 * caller then provides the report settings. Copying existing task settings is not supported.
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
    public sealed class DlpIncidentsBasedReportTaskSettingsInitializer : DlpReportTaskSettingsInitializerBase, ITaskSettingsInitializer<IDlpIncidentsBasedReportGenerationTaskSettings>
    {
        /// <summary>
        /// Called once for each new task, so every task gets whatever settings object this factory
        /// returns.
        /// </summary>
        private readonly Func<IDlpIncidentsBasedReportSettings> _createDlpReportSettings;

        public DlpIncidentsBasedReportTaskSettingsInitializer(IResourceProvider resourceProvider,
            Func<IDlpIncidentsBasedReportSettings> createDlpReportSettings, DlpReportType reportType) 
            : base(resourceProvider, reportType)
        {
            this._createDlpReportSettings = createDlpReportSettings;
        }

        #region ITaskSettingsInitializer<IDlpIncidentsBasedReportGenerationTaskSettings> Members

        public void InitializeNewTaskSettings(IDlpIncidentsBasedReportGenerationTaskSettings taskSettings)
        {
            this.InitializeCommonDlpReportsTasksSettings(taskSettings);

            // This runs after the common step, so the report settings are added on top of the
            // defaults already written into the same task object.
            taskSettings.DlpReportSettings = this._createDlpReportSettings();
        }

        public void InitializeCopyTaskSettings(IDlpIncidentsBasedReportGenerationTaskSettings taskSettingsCopy)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
