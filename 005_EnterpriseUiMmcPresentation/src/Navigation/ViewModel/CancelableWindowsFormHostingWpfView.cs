using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;

namespace Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel
{
    /// <summary>
    /// A window showing a WPF view, closed through its <see cref="DialogCloser"/>. When the user closes it, its
    /// view model's Cancel decides: while Cancel can run the window stays open and Cancel runs once the closing
    /// is over.
    /// </summary>
    public class CancelableWindowsFormHostingWpfView : Form, IDialogCloser
    {
        private ICancelableViewModel _viewModel;
        private bool _isClosedByCloser;

        public CancelableWindowsFormHostingWpfView(string title)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(560, 420);
        }

        public IDialogCloser DialogCloser
        {
            get { return this; }
        }

        public void CloseWithResult(DialogResult dialogResult)
        {
            _isClosedByCloser = true;
            DialogResult = dialogResult;
        }

        protected void Initialize(FrameworkElement view, ICancelableViewModel viewModel)
        {
            _viewModel = viewModel;
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = view });
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_isClosedByCloser && e.CloseReason == CloseReason.UserClosing && _viewModel != null && _viewModel.CancelCommand.CanExecute(null))
            {
                e.Cancel = true;
                BeginInvoke(new System.Action(() => _viewModel.CancelCommand.Execute(null)));
            }
            base.OnFormClosing(e);
        }
    }
}
