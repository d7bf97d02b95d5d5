/*
 * Backs the dialog that reports the outcome of a fingerprint file operation. Everything is
 * computed once in the constructor from the given results: failures are grouped by status, the
 * failure count is formatted as a string, a localized summary is built from the success count and
 * the total, and the only command closes the dialog. Successful results are only counted, never
 * listed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpFingerprintCategoryOperationResultViewModel : ICancelableViewModel
    {
        public DlpFingerprintCategoryOperationResultViewModel(
            ICollection<DlpFingerprintCategoryFileOperationResult> results,
            IDialogCloser dialogCloser,
            IResourceProvider resourceProvider,
            IHelpExecuter helpExecuter,
            FingerprintOperationStatusDescriptionProvider operationStatusDescriptionProvider,
            string successOperationHeader,
            string failOperationHeader
        )
        {
            _helpExecuter = helpExecuter;
            // Each distinct OperationStatus among the failures becomes one group labelled by the
            // status description provider; for example, 2 failures with status A and 1 with status
            // B give two groups holding 2 and 1 results.
            _failedItems = new ObservableCollection<DlpQuoteFingerprintingCategoryGroupedFileOperationResultViewModel>(
                results
                    .Where(result => !result.IsOperationSuccessful)
                    .GroupBy(result => result.OperationStatus)
                    .Select(failGroup => new DlpQuoteFingerprintingCategoryGroupedFileOperationResultViewModel(operationStatusDescriptionProvider.GetDescription(failGroup.Key), failGroup))
            );
            // With 5 results of which 3 failed, FailOperationsInfo becomes "3" and the summary
            // receives "2" and "5". An empty collection gives "0", "0" and "0" and no groups.
            var failedItemsQuantity = results.Count(item => !item.IsOperationSuccessful);
            FailOperationsInfo = failedItemsQuantity.ToString();
            TotalOperationsInfo = EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_QuoteFingerprintingImportTotalLoadedInfo(resourceProvider, (results.Count - failedItemsQuantity).ToString(), results.Count.ToString());
            // The cancel command closes the dialog with DialogResult.OK rather than Cancel, so a
            // caller checking the dialog result sees OK.
            CancelCommand = new CommandSkeleton(() => dialogCloser.CloseWithResult(DialogResult.OK));
            SuccessOperationHeader = successOperationHeader;
            FailedOperationHeader = failOperationHeader;
        }

        public string TotalOperationsInfo { get; }

        public string FailOperationsInfo { get; }

        public ObservableCollection<DlpQuoteFingerprintingCategoryGroupedFileOperationResultViewModel> FailedItems
        {
            get { return _failedItems; }
        }

        public ICommand CancelCommand { get; }

        public IHelpExecuter HelpExecuter
        {
            get { return _helpExecuter; }
        }

        public string SuccessOperationHeader { get; }

        public string FailedOperationHeader { get; }

        private readonly ObservableCollection<DlpQuoteFingerprintingCategoryGroupedFileOperationResultViewModel> _failedItems;
        private readonly IHelpExecuter _helpExecuter;
    }
}
