/*
 * Implements IViewFactory by returning a fresh DlpReportSettingsView from every CreateView call,
 * so callers never share a view instance.
 */
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased
{
	public class DlpReportSettingsViewFactory : IViewFactory
	{
		public FrameworkElement CreateView()
		{
			return new DlpReportSettingsView();
		}
	}
}
