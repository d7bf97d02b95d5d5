/*
 * Supplies the template variant of the fingerprint category settings requester. It differs from
 * the quote variant only in the concrete form type it creates, and dialog display and the
 * continuation stay in the base class.
 */
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public sealed class TemplateFingerprintCategorySettingsRequester : DlpFingerprintCategorySettingsRequester<TemplateFingerprintCategoryImportSettings>
    {
        private readonly DlpFingerprintCategorySettingsFormParameters _formParams;

        public TemplateFingerprintCategorySettingsRequester(IDialogPresenter dialogPresenter, DlpFingerprintCategorySettingsFormParameters formParams) :
            base(dialogPresenter)
        {
            _formParams = formParams;
        }

        protected override DlpFingerprintCategorySettingsForm<TemplateFingerprintCategoryImportSettings> CreateForm(TemplateFingerprintCategoryImportSettings proposedEntityObject)
        {
            // Builds a new form for each request from the proposed settings and the shared form
            // parameters; the base class's using block disposes it.
            return new TemplateFingerprintCategorySettingsForm(proposedEntityObject, _formParams);
        }
    }
}
