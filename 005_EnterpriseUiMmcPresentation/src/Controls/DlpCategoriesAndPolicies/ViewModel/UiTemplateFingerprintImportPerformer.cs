/*
 * Binds the shared fingerprint import flow to template categories. The dependencies pass unchanged
 * to the base performer, so creation, editing, retries and error reporting all come from there;
 * the only template-specific step is supplying blank template settings for a new category.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class UiTemplateFingerprintImportPerformer : UiFingerprintImportPerformer<TemplateFingerprintCategoryImportSettings>
    {
        public UiTemplateFingerprintImportPerformer(ITrackableAsyncOperationPerformer operationPerformer,
            IFingerprintCategoryManagerClient<TemplateFingerprintCategoryImportSettings> fingerprintCategoryManagerClient,
            IResourceProvider resourceProvider,
            IEntityRequester<TemplateFingerprintCategoryImportSettings> categorySettingsRequester,
            IErrorViewModelPresenter errorViewModelPresenter)
            : base(operationPerformer, fingerprintCategoryManagerClient, resourceProvider, categorySettingsRequester, errorViewModelPresenter)
        {
        }

        protected override TemplateFingerprintCategoryImportSettings CreateBlankCategorySettings(Guid categoryId)
        {
            // The new object carries only the id. The matching percentages keep whatever defaults
            // the settings type gives them until the user edits them.
            return new TemplateFingerprintCategoryImportSettings(categoryId);
        }
    }
}
