using System;
using System.Drawing;
using System.Windows.Forms;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.InputServices
{
    /// <summary>
    /// Tells the user things and asks yes/no questions in message boxes over the console's window, all under the
    /// console's caption.
    /// </summary>
    public sealed class MessageBoxPresenter : IUserNotifier, IConfirmationRequester, IGeneralErrorPresenter
    {
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IUiJobExecuter _uiJobExecuter;
        private readonly string _caption;

        /// <param name="dialogPresenter">Shows the message boxes.</param>
        /// <param name="uiJobExecuter">Brings the errors that background jobs present to the user interface's thread.</param>
        /// <param name="caption">The title of the message boxes: the console's name.</param>
        public MessageBoxPresenter(IDialogPresenter dialogPresenter, IUiJobExecuter uiJobExecuter, string caption)
        {
            _dialogPresenter = dialogPresenter;
            _uiJobExecuter = uiJobExecuter;
            _caption = caption;
        }

        public void ShowError(string message)
        {
            Show(message, SystemIcons.Error);
        }

        public void Warn(string message)
        {
            Show(message, SystemIcons.Warning);
        }

        public void Inform(string message)
        {
            Show(message, SystemIcons.Information);
        }

        public void RequestConfirmation(string question, Action confirmationGrantedContinuation,
            ConfirmationDefaultMessageBoxButton defaultButton)
        {
            DialogResult answer;
            using (var dialog = new MessageDialog(_caption, question, defaultButton == ConfirmationDefaultMessageBoxButton.Yes))
            {
                answer = _dialogPresenter.ShowDialog(dialog);
            }

            if (answer == DialogResult.Yes)
            {
                confirmationGrantedContinuation();
            }
        }

        /// <summary>
        /// Shows the exception's message once the user interface's thread gets to it; it may be called from any thread.
        /// </summary>
        public void PresentError(Exception exception)
        {
            _uiJobExecuter.Add(() => ShowError(exception.Message));
        }

        private void Show(string message, Icon icon)
        {
            using (var dialog = new MessageDialog(_caption, message, icon))
            {
                _dialogPresenter.ShowDialog(dialog);
            }
        }
    }
}
