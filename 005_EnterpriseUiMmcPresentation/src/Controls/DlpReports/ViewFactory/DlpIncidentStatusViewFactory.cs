/*
 * Implements IViewFactory by returning a new DlpIncidentStatusView from each CreateView call and
 * keeps no state.
 */
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewFactory
{
    public class DlpIncidentStatusViewFactory : IViewFactory
    {
        public FrameworkElement CreateView()
        {
            return new DlpIncidentStatusView();
        }
    }
}
