using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation.MmcActions
{
    /// <summary>
    /// The control of an <see cref="MmcFormView"/>: it hosts the WPF view of the view's <see cref="MmcPaneView"/>, and
    /// gives the view model the view's selection and the console tree.
    /// </summary>
    public sealed class MmcFormViewControl : UserControl, IFormViewControl, IMmcControlHost
    {
        private FormView _view;

        public void Initialize(FormView view)
        {
            _view = view;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = (UIElement)((MmcPaneView)view.ViewDescriptionTag).CreateView(this) });
        }

        public SelectionData SelectionData
        {
            get { return _view.SelectionData; }
        }

        public void SelectNode(ScopeNode node)
        {
            _view.SelectScopeNode(node);
        }
    }
}
