/*
 * Abstract base for settings forms tied to one fingerprint category import settings type, derived
 * from CancelableWindowsFormHostingWpfView. A derived form passes its caption to the base
 * constructor and assigns DlpFingerprintCategoryImportSettings through the protected setter.
 * CreateCategorySettingsViewModelArguments turns a DlpFingerprintCategorySettingsFormParameters
 * bundle, plus the form's dialog closer, into the argument object for a settings view model.
 */
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using JetBrains.Annotations;
using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    public abstract class DlpFingerprintCategorySettingsForm<TFingerprintCategoryImportSettings> : CancelableWindowsFormHostingWpfView
        where TFingerprintCategoryImportSettings : DlpFingerprintCategoryImportSettings
    {
        /// <summary>
        /// The window title is the localized category type string of the derived form. It is read before the
        /// derived constructor body runs.
        /// </summary>
        protected DlpFingerprintCategorySettingsForm(string categoryTypeCaption)
            : base(categoryTypeCaption)
        {

        }

        /// <summary>
        /// Typed by the generic parameter so each derived form exposes its own settings subtype.
        /// Only derived classes can assign it, and it stays null until they do.
        /// </summary>
        public TFingerprintCategoryImportSettings DlpFingerprintCategoryImportSettings
        { [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] get; protected set; }

        #region Protected members

        /// <summary>
        /// Copies every service and string from the parameters object unchanged. The only new
        /// object is a UserConfirmationRequiringForCancelViewModel built on the same dialogCloser
        /// that is also passed on directly, so both share one closer.
        /// </summary>
        protected static DlpFingerprintCategorySettingsViewModelArguments CreateCategorySettingsViewModelArguments(
            DlpFingerprintCategorySettingsFormParameters categorySettingsFormParameters,
            IDialogCloser dialogCloser)
        {
            // Arguments are positional and four of them are strings, so swapping two strings here
            // would still compile; keep this order in step with the constructor being called.
            return new DlpFingerprintCategorySettingsViewModelArguments(
                categorySettingsFormParameters.ResourceProvider,
                categorySettingsFormParameters.HelpPresenter,
                categorySettingsFormParameters.HelpExecuter,
                dialogCloser,
                categorySettingsFormParameters.DlpSettingsContainer,
                new UserConfirmationRequiringForCancelViewModel(dialogCloser),
                categorySettingsFormParameters.MultiFilePathRequester,
                categorySettingsFormParameters.ConfirmationRequester,
                categorySettingsFormParameters.Notifier,
                categorySettingsFormParameters.DlpCategoryDescription,
                categorySettingsFormParameters.HelpTopicId,
                categorySettingsFormParameters.DlpCategoryHelpTitle,
                categorySettingsFormParameters.ExtendedHelpTopicId);
        }

        #endregion
    }
}
