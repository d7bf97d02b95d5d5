/*
 * Bundles the dependencies a fingerprint category item needs. It copies each member of an existing
 * base arguments object into the base class and adds a typed category manager client, an import
 * performer, a help executer and a dialog presenter. The generic parameter ties the client and the
 * import performer to the same settings type that the item view model uses.
 */
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpFingerprintCategoryItemViewModelArguments<TFingerprintCategoryImportSettings> 
        : DlpCategoryItemViewModelArguments
        where TFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
    {
        public DlpFingerprintCategoryItemViewModelArguments(
                DlpCategoryItemViewModelArguments baseArguments, 
                IFingerprintCategoryManagerClient<TFingerprintCategoryImportSettings> categoryManagerClient,
                IUiFingerprintImportPerformer<TFingerprintCategoryImportSettings> uiImportPerformer, 
                IHelpExecuter helpExecuter,
                IDialogPresenter dialogPresenter
            ) 
            : base(
                baseArguments.ConfirmationRequester,
                baseArguments.OperationPerformer,
                baseArguments.ResourceProvider,
                baseArguments.FormatProvider,
                baseArguments.OnSuccessEdit,
                baseArguments.RemoveCategoryConfirmationMessageProvider,
                baseArguments.DlpSettingsContainer, 
                baseArguments.SubsetTypeManager, 
                baseArguments.CultureInfo, 
                baseArguments.DirectoryEntryFactory,
                baseArguments.Logger
            )
        {
            _categoryManagerClient = categoryManagerClient;
            _uiImportPerformer = uiImportPerformer;
            _helpExecuter = helpExecuter;
            _dialogPresenter = dialogPresenter;
        }

        /// <summary>
        /// Passed, together with DialogPresenter, to the show-results action that the item view
        /// model builds after an edit.
        /// </summary>
        public IHelpExecuter HelpExecuter => _helpExecuter;

        public IDialogPresenter DialogPresenter => _dialogPresenter;

        public IUiFingerprintImportPerformer<TFingerprintCategoryImportSettings> UiImportPerformer => _uiImportPerformer;

        /// <summary>
        /// Used by the item view model to remove a category by its id.
        /// </summary>
        public IFingerprintCategoryManagerClient<TFingerprintCategoryImportSettings> CategoryManagerClient => _categoryManagerClient;
        private readonly IHelpExecuter _helpExecuter;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IUiFingerprintImportPerformer<TFingerprintCategoryImportSettings> _uiImportPerformer;
        private readonly IFingerprintCategoryManagerClient<TFingerprintCategoryImportSettings> _categoryManagerClient;
    }
}
