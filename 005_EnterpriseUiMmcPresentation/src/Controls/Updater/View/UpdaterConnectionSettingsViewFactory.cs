using System.Windows;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Updater.View
{
    /// <summary>
    /// Gives a new view of the updater's connection and proxy settings on every call.
    /// </summary>
    public sealed class UpdaterConnectionSettingsViewFactory : IViewFactory
    {
        public FrameworkElement CreateView()
        {
            return new UpdaterConnectionSettings();
        }
    }
}
