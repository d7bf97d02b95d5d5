/*
 * Code-behind for a sealed ToolTip whose content is declared in XAML.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.View
{
    public sealed partial class ErrorInputTooltip : ToolTip
    {
        public ErrorInputTooltip()
        {
            // Applies the markup to this tooltip when it is constructed.
            this.InitializeComponent();
        }
    }
}
