/*
 * Wraps one report generation task's settings as an identifiable item for the task list, taking
 * its Id from the settings at construction.
 */
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp.Reports;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased
{
	public sealed class DlpReportGenerationTaskModel
		: IIdentifiable
	{
		private string _id;
		private IDlpReportGenerationTaskSettings _taskSettings;

		public DlpReportGenerationTaskModel(IDlpReportGenerationTaskSettings taskSettings)
		{
			TaskSettings = taskSettings;

			// Id is copied once here; setting Id later does not change TaskSettings.Id, and the
			// two can then differ.
			Id = taskSettings.Id;
		}

		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public IDlpReportGenerationTaskSettings TaskSettings
		{
			get
			{
				return _taskSettings;
			}
			private set
			{
				_taskSettings = value;
			}
		}
	}
}
