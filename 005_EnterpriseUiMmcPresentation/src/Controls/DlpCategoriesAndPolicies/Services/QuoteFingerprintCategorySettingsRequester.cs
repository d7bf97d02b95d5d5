/*
 * Supplies the quote variant of the fingerprint category settings requester. The base class shows
 * the dialog and calls the continuation, and this class only decides which form to build.
 */
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public sealed class QuoteFingerprintCategorySettingsRequester : DlpFingerprintCategorySettingsRequester<QuoteFingerprintCategoryImportSettings>
    {
        private readonly DlpFingerprintCategorySettingsFormParameters _formParams;

        public QuoteFingerprintCategorySettingsRequester(IDialogPresenter dialogPresenter, DlpFingerprintCategorySettingsFormParameters formParams) :
            base(dialogPresenter)
        {
            _formParams = formParams;
        }

        protected override DlpFingerprintCategorySettingsForm<QuoteFingerprintCategoryImportSettings> CreateForm(QuoteFingerprintCategoryImportSettings proposedEntityObject)
        {
            // Each call builds a new form from the proposed settings, which may be null, and the
            // stored form parameters; the base class disposes it.
            return new QuoteFingerprintCategorySettingsForm(proposedEntityObject, _formParams);
        }
    }
}
