namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.Interop.Interfaces;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Ui;
    using Enterprise.Configuration;
    using Enterprise.Configuration.Subsets.Dlp;
    using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
    using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;

    /// <summary>
    ///     The arguments for the view model.
    /// </summary>
    public class PoliciesApplicabilityViewModelArguments<TPolicy> where TPolicy : IDlpPolicy
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="PoliciesApplicabilityViewModelArguments{TPolicy}" /> class.
        /// </summary>
        /// <param name="uiPolicyApplicabilityTester">The UI policy applicability tester.</param>
        /// <param name="adObjectPicker">The AD object picker.</param>
        /// <param name="remoteStorage">The remote storage.</param>
        /// <param name="dlpSettingsContainer"> The DLP settings container.</param>
        /// <param name="trackableAsyncOperationPerformer">The trackable async operation performer.</param>
        /// <param name="directoryEntryFactory">Directory entry factory.</param>
        /// <param name="resourceProvider">Resource provider.</param>
        /// <param name="presenter">Instance of the <see cref="IPolicyPresenter" />.</param>
        public PoliciesApplicabilityViewModelArguments(
            IUiPolicyApplicabilityTester<TPolicy> uiPolicyApplicabilityTester,
            IAdObjectPicker adObjectPicker,
            IConfigurationManager remoteStorage,
            IDlpSettingsContainer dlpSettingsContainer,
            ITrackableAsyncOperationPerformer trackableAsyncOperationPerformer,
            IDirectoryEntryFactory directoryEntryFactory,
            IResourceProvider resourceProvider,
            IPolicyPresenter presenter)
        {
            // Every dependency is stored as given, with no null checks. A null argument surfaces
            // later, at the first use in the view model.
            UiPolicyApplicabilityTester = uiPolicyApplicabilityTester;
            AdObjectPicker = adObjectPicker;
            // RemoteStorage and UiPolicyApplicabilityTester are not used by the base view model
            // shown; they are carried so subclasses can reach them through Arguments.
            RemoteStorage = remoteStorage;
            DlpSettingsContainer = dlpSettingsContainer;
            TrackableAsyncOperationPerformer = trackableAsyncOperationPerformer;
            DirectoryEntryFactory = directoryEntryFactory;
            ResourceProvider = resourceProvider;
            // Presenter is dereferenced by OpenPolicyCommand every time it executes, so it must be
            // non-null whenever a policy can be selected.
            Presenter = presenter;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets an instance of the <see cref="IUiPolicyApplicabilityTester{TPolicy}" />.
        /// </summary>
        public IUiPolicyApplicabilityTester<TPolicy> UiPolicyApplicabilityTester { get; private set; }

        /// <summary>
        ///     Gets an instance of the <see cref="IAdObjectPicker" />.
        /// </summary>
        public IAdObjectPicker AdObjectPicker { get; private set; }

        /// <summary>
        ///     Gets an instance of the <see cref="IConfigurationManager" />.
        /// </summary>
        public IConfigurationManager RemoteStorage { get; private set; }

        /// <summary>
        ///     Gets the DlpSettingsContainer.
        /// </summary>
        public IDlpSettingsContainer DlpSettingsContainer { get; private set; }

        /// <summary>
        /// Gets the TrackableAsyncOperationPerformer.
        /// </summary>
        public ITrackableAsyncOperationPerformer TrackableAsyncOperationPerformer { get; private set; }

        /// <summary>
        /// Gets the DirectoryEntryFactory.
        /// </summary>
        public IDirectoryEntryFactory DirectoryEntryFactory { get; private set; }

        /// <summary>
        /// Gets the ResourceProvider.
        /// </summary>
        public IResourceProvider ResourceProvider { get; private set; }

        /// <summary>
        /// Gets the Presenter.
        /// </summary>
        public IPolicyPresenter Presenter { get; private set; }

        #endregion
    }
}
