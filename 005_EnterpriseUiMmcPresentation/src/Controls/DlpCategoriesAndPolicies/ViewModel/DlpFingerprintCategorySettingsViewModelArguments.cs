/*
 * Bundles the services and text that a fingerprint category settings view model needs into one
 * immutable object, so that view model can take a single argument. The constructor stores each of
 * the nine service references and four strings in a readonly field, and each get-only property
 * returns the matching field unchanged. Nothing is checked on the way in, so a null argument is
 * stored as is and only surfaces when a consumer uses that property. Once built, the values cannot
 * be replaced, though the objects behind the service references may still change their own state.
 */
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.HelpPresenting;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    public sealed class DlpFingerprintCategorySettingsViewModelArguments
    {
        /// <summary>
        /// The last four parameters are all strings and are bound by position: category
        /// description, help topic id, help title, then extended help topic id. Swapping two of
        /// them still compiles and only shows up at run time as wrong text or a wrong help topic.
        /// </summary>
        public DlpFingerprintCategorySettingsViewModelArguments(IResourceProvider resourceProvider,
                                                                IHelpPresenter helpPresenter,
                                                                IHelpExecuter helpExecuter,
                                                                IDialogCloser dialogCloser,
                                                                IDlpSettingsContainer dlpSettingsContainer,
                                                                ICancelableViewModel cancelableViewModel,
                                                                IMultiFilePathRequester multiFilePathRequester,
                                                                IConfirmationRequester confirmationRequester,
                                                                IUserNotifier notifier,
                                                                string dlpCategoryDescription, 
                                                                string helpTopicId,
                                                                string dlpCategoryHelpTitle,
                                                                string extendedHelpTopicId)
        {
            // The assignments run in a different order from the parameters, but this has no effect
            // because each field is set only from its own parameter.
            this.resourceProvider = resourceProvider;
            this.helpPresenter = helpPresenter;
            this.helpExecuter = helpExecuter;
            this.dialogCloser = dialogCloser;
            this.dlpSettingsContainer = dlpSettingsContainer;
            this.cancelableViewModel = cancelableViewModel;
            this.multiFilePathRequester = multiFilePathRequester;
            this.dlpCategoryDescription = dlpCategoryDescription;
            this.confirmationRequester = confirmationRequester;
            this.notifier = notifier;
            this.helpTopicId = helpTopicId;
            this.dlpCategoryHelpTitle = dlpCategoryHelpTitle;
            this.extendedHelpTopicId = extendedHelpTopicId;
        }

        #region Properties

        /// <summary>
        /// Every property below is a plain getter with no setter, so callers read exactly what the
        /// constructor received.
        /// </summary>
        public IResourceProvider ResourceProvider
        {
            get { return resourceProvider; }
        }

        public IHelpPresenter HelpPresenter
        {
            get { return helpPresenter; }
        }

        public IHelpExecuter HelpExecuter
        {
            get { return helpExecuter; }
        }

        public IDialogCloser DialogCloser
        {
            get { return dialogCloser; }
        }

        public IDlpSettingsContainer DlpSettingsContainer
        {
            get { return dlpSettingsContainer; }
        }

        public ICancelableViewModel CancelableViewModel
        {
            get { return cancelableViewModel; }
        }

        public IMultiFilePathRequester MultiFilePathRequester
        {
            get { return multiFilePathRequester; }
        }

        public IConfirmationRequester ConfirmationRequester
        {
            get { return confirmationRequester; }
        }

        public IUserNotifier Notifier
        {
            get { return notifier; }
        }

        public string DlpCategoryDescription
        {
            get { return dlpCategoryDescription; }
        }

        public string HelpTopicId
        {
            get { return helpTopicId; }
        }

        public string DlpCategoryHelpTitle
        {
            get { return dlpCategoryHelpTitle; }
        }

        public string ExtendedHelpTopicId
        {
            get { return extendedHelpTopicId; }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Readonly fields make this object a fixed snapshot of its constructor arguments, and the
        /// properties above are their only outlet.
        /// </summary>
        private readonly IResourceProvider resourceProvider;
        private readonly IHelpPresenter helpPresenter;
        private readonly IHelpExecuter helpExecuter;
        private readonly IDialogCloser dialogCloser;
        private readonly IDlpSettingsContainer dlpSettingsContainer;
        private readonly ICancelableViewModel cancelableViewModel;
        private readonly IMultiFilePathRequester multiFilePathRequester;
        private readonly IConfirmationRequester confirmationRequester;
        private readonly IUserNotifier notifier;
        /// <summary>
        /// The four strings are kept apart from the services, and none of them is trimmed,
        /// formatted or checked for being empty.
        /// </summary>
        private readonly string dlpCategoryDescription;
        private readonly string helpTopicId;
        private readonly string dlpCategoryHelpTitle;
        private readonly string extendedHelpTopicId;

        #endregion
    }
}
