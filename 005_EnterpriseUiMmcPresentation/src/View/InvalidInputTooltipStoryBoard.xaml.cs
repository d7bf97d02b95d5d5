/*
 * Code-behind for a XAML class; the constructor only loads its markup.
 */
namespace Enterprise.Ui.Mmc.Presentation.View
{
    public sealed partial class InvalidInputTooltipStoryBoard
    {
        public InvalidInputTooltipStoryBoard()
        {
            InitializeComponent();
        }
    }
}
