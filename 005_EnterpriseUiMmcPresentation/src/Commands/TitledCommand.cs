using System;

namespace Enterprise.Ui.Mmc.Presentation.Commands
{
    /// <summary>
    /// A command with the title that menus and buttons show for it.
    /// </summary>
    public class TitledCommand : CommandSkeleton
    {
        public TitledCommand(Action action, string title)
            : base(action)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }
}
