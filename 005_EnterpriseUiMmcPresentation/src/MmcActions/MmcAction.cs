using System.Windows.Input;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation.MmcActions
{
    /// <summary>
    /// An action of the console's actions pane: its name and description, the command that it runs, and the
    /// tag by which the console tells which action the user ran.
    /// </summary>
    public sealed class MmcAction : MmcActionsPaneItem
    {
        public MmcAction(string displayName, string description, object tag)
        {
            DisplayName = displayName;
            Description = description;
            Tag = tag;
        }

        public string DisplayName { get; private set; }

        public string Description { get; private set; }

        public object Tag { get; private set; }

        public ICommand Command { get; set; }

        internal override ActionsPaneItem CreateActionsPaneItem()
        {
            return new Action(DisplayName, Description, -1, Tag);
        }
    }
}
