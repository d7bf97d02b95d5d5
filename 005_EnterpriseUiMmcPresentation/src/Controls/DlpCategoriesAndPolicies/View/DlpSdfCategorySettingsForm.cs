namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    using System;

    using JetBrains.Annotations;

    using Enterprise.Common.Localizing;
    using Enterprise.Common.Threading;
    using Enterprise.Configuration.Subsets.Dlp;
    using Enterprise.Ui.Mmc.HelpPresenting;
    using Enterprise.Ui.Mmc.InputServices;
    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
    using Enterprise.Ui.Mmc.Presentation.Dialogs;
    using Enterprise.Ui.Mmc.Presentation.ViewModel;

    /// <summary>
    /// A form for hosting the dlp sdf category settings.
    /// </summary>
    public sealed class DlpSdfCategorySettingsForm : CancelableWindowsFormHostingWpfView
    {
        /// <summary>
        /// The dialog's view model.
        /// </summary>
        [NotNull]
        private readonly DlpSdfCategorySettingsViewModel _dlpSdfCategorySettingsViewModel;

        /// <summary>
        /// Events that are executed by the test harness.
        /// </summary>
        private readonly ISdfCategorySettingsTestEvents _testEvents;

        /// <summary>
        /// Initializes a new instance of the <see cref="DlpSdfCategorySettingsForm"/> class.
        /// </summary>
        /// <param name="proposedEntityObject">The proposed entity object.</param>
        /// <param name="filePathRequester">The file path requester.</param>
        /// <param name="helpPresenter">The help presenter.</param>
        /// <param name="helpExecuter">The help executer.</param>
        /// <param name="resourceProvider">The resource provider.</param>
        /// <param name="dlpSettingsContainer">The DLP settings container.</param>
        /// <param name="testEvents">Events that are executed by the test harness.</param>
        public DlpSdfCategorySettingsForm(
            [NotNull] DlpSdfCategoryImportSettings proposedEntityObject,
            [NotNull] IFilePathRequester filePathRequester,
            [NotNull] IHelpPresenter helpPresenter,
            [NotNull] IHelpExecuter helpExecuter,
            [NotNull] IResourceProvider resourceProvider,
            [NotNull] IDlpSettingsContainer dlpSettingsContainer,
            [NotNull] ISdfCategorySettingsTestEvents testEvents)
            : base(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategory_SdfCategoryType(resourceProvider))
        {
            // The test events must be stored before the form can be activated, because OnActivated
            // enqueues into them. The window caption comes from the localized SDF category type
            // string passed to the base constructor. The view model and the cancel-confirmation
            // view model share this form's DialogCloser.
            _testEvents = testEvents;

            // ReSharper disable ExplicitCallerInfoArgument
            _dlpSdfCategorySettingsViewModel = new DlpSdfCategorySettingsViewModel(
                proposedEntityObject,
                resourceProvider,
                filePathRequester,
                helpPresenter,
                helpExecuter,
                DialogCloser,
                dlpSettingsContainer,
                new UserConfirmationRequiringForCancelViewModel(DialogCloser));

            // A single view model instance is both the view's DataContext and the argument to
            // Initialize, so bindings and the form's handling act on the same object.
            Initialize(new DlpSdfCategorySettingsView { DataContext = _dlpSdfCategorySettingsViewModel }, _dlpSdfCategorySettingsViewModel);

            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// Gets the DLP SDF category import settings.
        /// </summary>
        /// <value>The DLP SDF category import settings.</value>
        public DlpSdfCategoryImportSettings DlpSdfCategoryImportSettings
        {
            // This reads through to the view model on every access instead of keeping the
            // constructor argument. It therefore returns whatever the view model holds at the time
            // of the call.
            get { return _dlpSdfCategorySettingsViewModel.CategoryImportSettings; }
        }

        /// <summary>
        /// Activated is raised each time the form gains focus, not only on first display. A test
        /// consumer can therefore receive the same view model more than once.
        /// </summary>
        protected override void OnActivated(EventArgs args)
        {
            // The base call comes first so Activated subscribers run before the test hook enqueues
            // the view model.
            base.OnActivated(args);

            // Notify the form's consumer that the form has been created as part of a test hook.
            _testEvents.SdfCategorySettingsEdits.Enqueue(_dlpSdfCategorySettingsViewModel);
        }
    }
}
