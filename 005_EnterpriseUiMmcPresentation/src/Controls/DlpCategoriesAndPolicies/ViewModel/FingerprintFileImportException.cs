/*
 * Signals that processing one file aborted a fingerprint import or removal, keeping that file's
 * path next to the underlying cause.
 */
using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class FingerprintFileImportException : Exception
    {
        public FingerprintFileImportException(string message, string filePath, Exception innerException)
            : base(message, innerException)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }
}
