using System.Linq;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation.MmcActions
{
    /// <summary>
    /// The console's view of a scope node whose description holds an <see cref="MmcPaneView"/>: it runs the command
    /// of the pane's action whose tag the console reports.
    /// </summary>
    public sealed class MmcFormView : FormView
    {
        protected override void OnSelectionAction(Action action, AsyncStatus status)
        {
            var paneView = (MmcPaneView)ViewDescriptionTag;
            paneView.Actions.Single(mmcAction => Equals(mmcAction.Tag, action.Tag)).Command.Execute(null);
        }
    }
}
