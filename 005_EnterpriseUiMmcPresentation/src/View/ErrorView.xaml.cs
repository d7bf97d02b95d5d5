using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.View
{
    /// <summary>
    /// An error's message above what the user can do about it; its data context is an ErrorViewModel.
    /// </summary>
    public sealed partial class ErrorView : UserControl
    {
        public ErrorView()
        {
            this.InitializeComponent();
        }
    }
}
