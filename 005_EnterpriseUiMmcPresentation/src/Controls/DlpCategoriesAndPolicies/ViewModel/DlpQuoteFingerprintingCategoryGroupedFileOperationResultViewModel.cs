/*
 * Groups fingerprint category file operation results under one name for display, copying them into
 * an observable collection at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
	public sealed class DlpQuoteFingerprintingCategoryGroupedFileOperationResultViewModel
	{
		public DlpQuoteFingerprintingCategoryGroupedFileOperationResultViewModel(string resultGroupName,
            IEnumerable<DlpFingerprintCategoryFileOperationResult> categoryFileImportResults)
		{
			ResultGroupName = resultGroupName;
		    // The ObservableCollection constructor copies the source items once, so later changes
		    // to that source do not show up here. A null source throws ArgumentNullException.
		    GroupedItems = new ObservableCollection<DlpFingerprintCategoryFileOperationResult>(categoryFileImportResults);
		}
        

        #region Public Properties

        public string ResultGroupName
        {
            get { return resultGroupName; }
            private set { resultGroupName = value; }
        }


        public ObservableCollection<DlpFingerprintCategoryFileOperationResult> GroupedItems
        {
            get { return groupedItems; }
            // The private setters fix both properties after construction, but anyone holding the
            // collection can still change its contents.
            private set { groupedItems = value; }
        }
        #endregion

        #region Private Fields

        private string resultGroupName;
        private ObservableCollection<DlpFingerprintCategoryFileOperationResult> groupedItems;

        #endregion
    }
}
