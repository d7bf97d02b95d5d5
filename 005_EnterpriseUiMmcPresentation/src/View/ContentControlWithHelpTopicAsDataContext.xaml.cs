/*
 * Code-behind for a sealed ContentControl whose content is declared in its companion XAML.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.View
{
    public sealed partial class ContentControlWithHelpTopicAsDataContext : ContentControl
    {
        public ContentControlWithHelpTopicAsDataContext()
        {
            // Loads that XAML; without this call, nothing declared in the markup is applied.
            this.InitializeComponent();
        }
    }
}
