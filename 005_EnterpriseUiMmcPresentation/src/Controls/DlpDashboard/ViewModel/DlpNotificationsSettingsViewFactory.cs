/*
 * Gives the dialog code a new DlpNotificationsSettingsView on each CreateView call; no data
 * context is attached here.
 */
using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class DlpNotificationsSettingsViewFactory : IViewFactory
    {
        public FrameworkElement CreateView()
        {
            return new DlpNotificationsSettingsView();
        }
    }
}
