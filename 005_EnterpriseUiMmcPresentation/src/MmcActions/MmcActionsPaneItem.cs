using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation.MmcActions
{
    /// <summary>
    /// An item of the console's actions pane, as a view model holds it.
    /// </summary>
    public abstract class MmcActionsPaneItem
    {
        /// <summary>
        /// The console's item that shows this one.
        /// </summary>
        internal abstract ActionsPaneItem CreateActionsPaneItem();
    }
}
