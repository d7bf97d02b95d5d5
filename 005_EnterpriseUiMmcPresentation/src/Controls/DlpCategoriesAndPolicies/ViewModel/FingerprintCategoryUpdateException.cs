/*
 * Signals a failed category settings update and carries the status to report. When no status is
 * given it defaults to ServerError, as it does for any non-fault failure in the client.
 */
using System;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    using Enterprise.Scanning.Common.Dlp.Fingerprinting;

    public sealed class FingerprintCategoryUpdateException : Exception
    {
        public FingerprintCategoryUpdateException(
            string message,
            Exception innerException,
            FingerprintCategoryOperationStatus
                status = FingerprintCategoryOperationStatus.ServerError)
            : base(message, innerException)
        {
            OperationStatus = status;
        }

        public FingerprintCategoryOperationStatus OperationStatus { get; set; }
    }
}
