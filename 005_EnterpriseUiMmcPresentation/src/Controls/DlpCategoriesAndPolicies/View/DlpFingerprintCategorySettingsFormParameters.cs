/*
 * Read-only bundle of the services and texts a fingerprint category settings form needs, so they
 * travel as one constructor argument. The constructor stores each of its eleven arguments in a
 * readonly field, and each property returns one field. Nothing is validated, so a null argument is
 * kept and shows up only where its property is used.
 * DlpFingerprintCategorySettingsForm.CreateCategorySettingsViewModelArguments reads every property
 * to build view model arguments.
 */
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.HelpPresenting;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using JetBrains.Annotations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.View
{
    public sealed class DlpFingerprintCategorySettingsFormParameters
    {
        /// <summary>
        /// All fields are readonly and set only in the constructor, so an instance cannot be
        /// pointed at other services after it is created.
        /// </summary>
        private readonly IConfirmationRequester _confirmationRequester;
        private readonly IUserNotifier _notifier;
        private readonly IHelpPresenter _helpPresenter;
        private readonly IHelpExecuter _helpExecuter;
        private readonly IResourceProvider _resourceProvider;
        private readonly IDlpSettingsContainer _dlpSettingsContainer;
        private readonly IMultiFilePathRequester _multiFilePathRequester;
        private readonly string _dlpCategoryDescription;
        private readonly string _helpTopicId;
        private readonly string _dlpCategoryHelpTitle;
        private readonly string _extendedHelpTopicId;

        /// <summary>
        /// The last four parameters are all strings, in the order description, help topic id, help
        /// title, extended help topic id. Callers that mix them up get no compile error.
        /// </summary>
        public DlpFingerprintCategorySettingsFormParameters(IHelpPresenter helpPresenter,
                                                            IHelpExecuter helpExecuter,
                                                            IResourceProvider resourceProvider,
                                                            IDlpSettingsContainer dlpSettingsContainer,
                                                            IMultiFilePathRequester multiFilePathRequester,
                                                            IConfirmationRequester confirmationRequester,
                                                            IUserNotifier notifier,
                                                            string dlpCategoryDescription,
                                                            string helpTopicId,
                                                            string dlpCategoryHelpTitle,
                                                            string extendedHelpTopicId)
        {
            _helpPresenter = helpPresenter;
            _helpExecuter = helpExecuter;
            _resourceProvider = resourceProvider;
            _dlpSettingsContainer = dlpSettingsContainer;
            _multiFilePathRequester = multiFilePathRequester;
            _dlpCategoryDescription = dlpCategoryDescription;
            _helpTopicId = helpTopicId;
            _dlpCategoryHelpTitle = dlpCategoryHelpTitle;
            _extendedHelpTopicId = extendedHelpTopicId;
            _confirmationRequester = confirmationRequester;
            _notifier = notifier;
        }

        /// <summary>
        /// The UsedImplicitly attributes on these getters tell JetBrains code analysis not to
        /// report them as unused.
        /// </summary>
        public IConfirmationRequester ConfirmationRequester { [UsedImplicitly] get { return _confirmationRequester; } }

        public IUserNotifier Notifier { [UsedImplicitly] get { return _notifier; } }

        public IHelpPresenter HelpPresenter { [UsedImplicitly] get { return _helpPresenter; } }

        public IHelpExecuter HelpExecuter { [UsedImplicitly] get { return _helpExecuter; } }

        public IResourceProvider ResourceProvider { [UsedImplicitly] get { return _resourceProvider; } }

        public IDlpSettingsContainer DlpSettingsContainer { [UsedImplicitly] get { return _dlpSettingsContainer; } }

        public IMultiFilePathRequester MultiFilePathRequester { [UsedImplicitly] get { return _multiFilePathRequester; } }

        /// <summary>
        /// These string values are passed on as given, with no check for null or empty text.
        /// </summary>
        public string DlpCategoryDescription { [UsedImplicitly] get { return _dlpCategoryDescription; } }

        public string HelpTopicId { [UsedImplicitly] get { return _helpTopicId; } }

        public string DlpCategoryHelpTitle { [UsedImplicitly] get { return _dlpCategoryHelpTitle; } }

        public string ExtendedHelpTopicId { [UsedImplicitly] get { return _extendedHelpTopicId; } }         
    }
}
