/*
 * Supplies the report generation task settings element by returning a new
 * DlpReportGenerationTaskSettingsView on each CreateView call.
 */
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased
{
	public class DlpIncidentsBasedReportTaskSettingsViewFactory : IViewFactory
	{
		public FrameworkElement CreateView()
		{
			return new DlpReportGenerationTaskSettingsView();
		}
	}
}
