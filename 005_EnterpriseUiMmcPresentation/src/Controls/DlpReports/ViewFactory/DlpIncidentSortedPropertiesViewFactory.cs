/*
 * Implements IViewFactory by returning a new DlpIncidentSortedPropertiesView from each CreateView
 * call and keeps no state between calls.
 */
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewFactory
{
    public class DlpIncidentSortedPropertiesViewFactory : IViewFactory
    {
        public FrameworkElement CreateView()
        {
            return new DlpIncidentSortedPropertiesView();
        }
    }
}
