using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation.MmcActions
{
    /// <summary>
    /// The console view that hosts a control: its selection, with the actions pane shown for it, and the
    /// console tree, whose nodes it selects.
    /// </summary>
    public interface IMmcControlHost
    {
        SelectionData SelectionData { get; }

        void SelectNode(ScopeNode node);
    }
}
