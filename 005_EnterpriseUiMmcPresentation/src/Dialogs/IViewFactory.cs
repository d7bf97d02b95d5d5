using System.Windows;

namespace Enterprise.Ui.Mmc.Presentation.Dialogs
{
    /// <summary>
    /// Creates the view that a dialog shows.
    /// </summary>
    public interface IViewFactory
    {
        FrameworkElement CreateView();
    }
}
