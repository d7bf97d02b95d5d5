using System;
using System.Windows.Forms;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.InputServices
{
    /// <summary>
    /// Asks the user for a folder in the folder browser over the console.
    /// </summary>
    public sealed class UserFolderRequester : IUserFolderRequester
    {
        private readonly IDialogPresenter _dialogPresenter;

        public UserFolderRequester(IDialogPresenter dialogPresenter)
        {
            _dialogPresenter = dialogPresenter;
        }

        /// <summary>
        /// The continuation runs only when the user chooses a folder.
        /// </summary>
        public void RequestFolder(Action<string> folderProvidedContinuation, bool showNewFolderButton)
        {
            using (var dialog = new FolderBrowserDialog { ShowNewFolderButton = showNewFolderButton })
            {
                if (_dialogPresenter.ShowDialog(dialog) == DialogResult.OK)
                {
                    folderProvidedContinuation(dialog.SelectedPath);
                }
            }
        }
    }
}
