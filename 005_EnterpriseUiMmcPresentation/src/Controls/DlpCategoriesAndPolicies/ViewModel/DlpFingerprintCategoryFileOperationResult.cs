using Enterprise.Common.Localizing;
using Enterprise.Scanning.Common.Dlp.Fingerprinting;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using JetBrains.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    [SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
    public sealed class DlpFingerprintCategoryFileOperationResult
    {
        public DlpFingerprintCategoryFileOperationResult([NotNull] string fileName,
            FingerprintCategoryOperationStatus status)
        {
            FileName = fileName;
            OperationStatus = status;
        }

        public string FileName { get; private set; }
        public FingerprintCategoryOperationStatus OperationStatus { get; }
        /// <summary>
        /// Only Success counts as successful. Every other status value counts as a skipped file.
        /// </summary>
        public bool IsOperationSuccessful => OperationStatus == FingerprintCategoryOperationStatus.Success;
    }

    [SuppressMessage("ReSharper", "CSharpWarnings::CS1591")]
    public static class DlpFingerprintCategoryFileOperationResultExtensions
    {
        [NotNull]
        public static Action GetShowResultsAction(
            [NotNull] this DlpFingerprintCategoryFileOperationResult[] results,
            [NotNull] Action refreshAction, [NotNull] string operationResultTitle,
            [NotNull] IResourceProvider resourceProvider,
            [NotNull] IHelpExecuter helpExecuter, 
            [NotNull] IDialogPresenter dialogPresenter,
            [NotNull] FingerprintOperationStatusDescriptionProvider operationStatusDescriptionProvider,
            bool isEditResults = false)
        {
            // Nothing is shown or refreshed when this method is called. The work is deferred until
            // the returned action is invoked, and the lambda keeps references to results and the
            // services.
            Action showResultsAction = () =>
            {
                // The enum value 0 is compared directly, so this test relies on
                // FingerprintCategoryOperationStatus.Success being 0. The dialog appears when at
                // least one file was not successful. When every file succeeded, or the array is
                // empty, no dialog appears and only the refresh runs.
                if (results.Any(result => result.OperationStatus != 0))
                {
                    var dialog = new CancelableWindowsFormHostingWpfView(operationResultTitle);

                    // Successful and skipped files use separate headers, and their wording depends
                    // on whether the results come from an edit or an import.
                    var resultsViewModel = new DlpFingerprintCategoryOperationResultViewModel(
                        results,
                        dialog.DialogCloser,
                        resourceProvider,
                        helpExecuter,
                        operationStatusDescriptionProvider,
                        GetSuccessOperationHeader(resourceProvider, isEditResults),
                        GetFailOperationHeader(resourceProvider, isEditResults));

                    dialog.Initialize(new DlpFingerprintCategoryOperationResultView { DataContext = resultsViewModel },
                        resultsViewModel);

                    // ShowDialog is expected to block until the user closes the dialog, so the
                    // view is refreshed only after the results have been seen.
                    dialogPresenter.ShowDialog(dialog);
                }

                // The refresh runs on both paths, so the view reflects the operation even when
                // nothing is reported.
                refreshAction();
            };

            return showResultsAction;
        }

        private static string GetSuccessOperationHeader(IResourceProvider resourceProvider, bool isEditResults)
        {
            // isEditResults defaults to false, so a caller that omits it gets the import wording.
            if (!isEditResults)
            {
                return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_FingerprintingImport_Loaded(
                    resourceProvider);
            }

            return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_FingerprintingEdit_SuccessProcessed(
                resourceProvider);
        }
        
        private static string GetFailOperationHeader(IResourceProvider resourceProvider, bool isEditResults)
        {
            if (!isEditResults)
            {
                return EnterpriseResourcesStringsResourceProviderHelper
                    .GetString_DlpCategory_FingerprintingImport_SkippedDueToError(
                    resourceProvider);
            }

            return EnterpriseResourcesStringsResourceProviderHelper
                .GetString_DlpCategory_FingerprintingEdit_SkippedDueToError(
                    resourceProvider);
        }
    }
}
