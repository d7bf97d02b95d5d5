/*
 * Shows a modal settings form for fingerprint category import settings, and passes the result to
 * the caller's continuation only when the user confirms. Subclasses choose the concrete form
 * through CreateForm, while this base class holds the dialog presenter and runs the
 * show-then-dispose sequence.
 */
using System;
using System.Windows.Forms;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    public abstract class DlpFingerprintCategorySettingsRequester<TFingerprintCategoryImportSettings> : IEntityRequester<TFingerprintCategoryImportSettings>
        where TFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
    {
        private readonly IDialogPresenter _dialogPresenter;

        /// <summary>
        /// Called once per Request; the proposed object is null when the caller passes none.
        /// </summary>
        protected abstract DlpFingerprintCategorySettingsForm<TFingerprintCategoryImportSettings> CreateForm(TFingerprintCategoryImportSettings proposedEntityObject);

        protected DlpFingerprintCategorySettingsRequester(IDialogPresenter dialogPresenter)
        {
            _dialogPresenter = dialogPresenter;
        }

        public void Request(Action<TFingerprintCategoryImportSettings> entityProvidedContinuation, TFingerprintCategoryImportSettings proposedEntityObject = null)
        {
            // The using block disposes the form whether or not the dialog is confirmed, after the
            // settings have been read from it.
            using (DlpFingerprintCategorySettingsForm<TFingerprintCategoryImportSettings> form = CreateForm(proposedEntityObject))
            {
                // Any result other than OK, such as Cancel, skips the continuation.
                if (_dialogPresenter.ShowDialog(form) == DialogResult.OK)
                {
                    entityProvidedContinuation(form.DlpFingerprintCategoryImportSettings);
                }
            }
        }
    }
}
