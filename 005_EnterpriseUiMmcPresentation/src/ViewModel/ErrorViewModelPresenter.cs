/*
 * Shows an ErrorViewModel in a modal Windows Forms dialog. CreateDialog hosts a WPF ErrorView
 * bound to the view model inside an ElementHost and puts an OK button under it. ReportError shows
 * that form through the dialog presenter and disposes it once it closes.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.View;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Shows an error in a modal dialog over the console: its message and the actions suggested to the user,
    /// above an OK button.
    /// </summary>
    public sealed class ErrorViewModelPresenter : IErrorViewModelPresenter
    {
        private readonly IDialogPresenter _dialogPresenter;
        private readonly string _caption;

        /// <param name="dialogPresenter">Shows the dialog.</param>
        /// <param name="caption">The title of the dialog: the console's name.</param>
        public ErrorViewModelPresenter(IDialogPresenter dialogPresenter, string caption)
        {
            _dialogPresenter = dialogPresenter;
            _caption = caption;
        }

        public void ReportError(ErrorViewModel errorViewModel)
        {
            // A form shown modally is not disposed when it closes, so the using block frees it and
            // its WPF host after ShowDialog returns.
            using (Form dialog = CreateDialog(errorViewModel))
            {
                _dialogPresenter.ShowDialog(dialog);
            }
        }

        private Form CreateDialog(ErrorViewModel errorViewModel)
        {
            var dialog = new Form
            {
                Text = _caption,
                StartPosition = FormStartPosition.CenterParent,
                ShowInTaskbar = false,
                MinimizeBox = false,
                ClientSize = new System.Drawing.Size(460, 220)
            };

            var okButton = new Button { Text = ResourceProvider.Default.GetString_Common_Ok(), DialogResult = DialogResult.OK };
            var buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttonsPanel.Controls.Add(okButton);

            // The fill host is added before the bottom panel; docking lays out the later control
            // first, so the panel takes the bottom 40 pixels and the view fills the rest.
            dialog.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new ErrorView { DataContext = errorViewModel } });
            dialog.Controls.Add(buttonsPanel);
            dialog.AcceptButton = okButton;
            // OK is both the accept and the cancel button, so Enter and Esc each close the dialog
            // with DialogResult.OK.
            dialog.CancelButton = okButton;
            return dialog;
        }
    }
}
