using System;
using System.Windows.Forms;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.InputServices
{
    /// <summary>
    /// Asks the user for the path of a file to save to or to open, in the file dialog over the console. Once a UI
    /// test has set its path, it asks nothing and gives that path.
    /// </summary>
    public sealed class FileDialogPathRequester : IFilePathRequester, ITestFilePathSetter
    {
        private readonly IDialogPresenter _dialogPresenter;
        private readonly bool _isSaving;
        private string _testFilePath;

        /// <param name="dialogPresenter">Shows the file dialog.</param>
        /// <param name="isSaving">True for a save dialog, which asks before a file is overwritten; false for an open
        /// dialog, which takes only a file that exists.</param>
        public FileDialogPathRequester(IDialogPresenter dialogPresenter, bool isSaving)
        {
            _dialogPresenter = dialogPresenter;
            _isSaving = isSaving;
        }

        /// <summary>
        /// The dialog starts at the suggested name or path; the continuation runs only when the user gives a path.
        /// </summary>
        public void RequestFilePath(string pathSuggestion, string filter, Action<string> filePathProvidedContinuation)
        {
            if (_testFilePath != null)
            {
                filePathProvidedContinuation(_testFilePath);
                return;
            }

            using (FileDialog dialog = CreateDialog())
            {
                dialog.FileName = pathSuggestion;
                dialog.Filter = filter;
                dialog.RestoreDirectory = true;
                if (_dialogPresenter.ShowDialog(dialog) == DialogResult.OK)
                {
                    filePathProvidedContinuation(dialog.FileName);
                }
            }
        }

        public void SetSilentModeWithTestFilePath(string filePath)
        {
            _testFilePath = filePath;
        }

        private FileDialog CreateDialog()
        {
            if (_isSaving)
            {
                return new SaveFileDialog { OverwritePrompt = true };
            }

            return new OpenFileDialog { CheckFileExists = true };
        }
    }
}
