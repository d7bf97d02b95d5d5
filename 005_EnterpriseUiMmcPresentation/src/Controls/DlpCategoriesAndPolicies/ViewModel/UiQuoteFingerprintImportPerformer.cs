/*
 * Binds the shared fingerprint import flow to quote categories. All five dependencies go straight
 * to the base performer, and the only quote-specific step is producing the blank settings that a
 * new quote category starts from.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class UiQuoteFingerprintImportPerformer : UiFingerprintImportPerformer<QuoteFingerprintCategoryImportSettings>
    {
        public UiQuoteFingerprintImportPerformer(ITrackableAsyncOperationPerformer operationPerformer, IFingerprintCategoryManagerClient<QuoteFingerprintCategoryImportSettings> fingerprintCategoryManagerClient, 
            IResourceProvider resourceProvider, IEntityRequester<QuoteFingerprintCategoryImportSettings> categorySettingsRequester, IErrorViewModelPresenter errorViewModelPresenter) :
            base(operationPerformer, fingerprintCategoryManagerClient, resourceProvider, categorySettingsRequester, errorViewModelPresenter)
        {
        }

        protected override QuoteFingerprintCategoryImportSettings CreateBlankCategorySettings(Guid categoryId)
        {
            // Only the id is set here; the base performer then assigns the localized default name
            // before showing the dialog.
            return new QuoteFingerprintCategoryImportSettings(categoryId);
        }
    }
}
