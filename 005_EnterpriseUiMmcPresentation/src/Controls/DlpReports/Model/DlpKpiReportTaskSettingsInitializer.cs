/*
 * Prepares a new KPI DLP report generation task. The base class fills the common fields and fixes
 * the report type to KpiReport. DlpReportSettingsFactory then builds the report settings from the
 * injected object creator. Copying task settings throws NotSupportedException.
 */
#region Using Directives

using System;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Common.Localizing;

#endregion
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model
{
    public class DlpKpiReportTaskSettingsInitializer : DlpReportTaskSettingsInitializerBase, ITaskSettingsInitializer<IDlpKpiReportGenerationTaskSettings>
    {
        /// <summary>
        /// This is used only to pass to the settings factory each time a new task is initialized.
        /// </summary>
        private readonly IObjectCreator _objectCreator;

        /// <summary>
        /// Unlike the incidents-based initializer, the report type is not a parameter here.
        /// </summary>
        public DlpKpiReportTaskSettingsInitializer(IResourceProvider resourceProvider, IObjectCreator objectCreator)
            : base(resourceProvider, DlpReportType.KpiReport)
        {
            this._objectCreator = objectCreator;
        }

        #region ITaskSettingsInitializer<IDlpKpiReportGenerationTaskSettings> Members

        public void InitializeNewTaskSettings(IDlpKpiReportGenerationTaskSettings blankSettings)
        {
            this.InitializeCommonDlpReportsTasksSettings(blankSettings);

            blankSettings.DlpReportSettings = DlpReportSettingsFactory.CreateCommonDlpReportSettings(this._objectCreator);
        }

        public void InitializeCopyTaskSettings(IDlpKpiReportGenerationTaskSettings taskSettingsCopy)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
