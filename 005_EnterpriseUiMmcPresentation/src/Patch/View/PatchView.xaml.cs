namespace Enterprise.Ui.Mmc.Presentation.Patch.View
{
    /// <summary>
    /// Interaction logic for PatchView.xaml
    /// </summary>
    public partial class PatchView
    {
        /// <summary>
        /// InitializeComponent loads the markup that defines this view.
        /// </summary>
        public PatchView()
        {
            InitializeComponent();
        }
    }
}
