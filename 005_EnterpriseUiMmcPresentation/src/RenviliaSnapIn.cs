/*
 * Composes the console's snap-in when MMC initializes it. The composition covers the console's own
 * settings storage, a factory that connects to a server by name, the shared UI services and the
 * root node. It also sets up the server connection manager, which adds a node under the root for
 * each connected server. Each server node gets child screen nodes whose data is loaded off the UI
 * thread and applied through the UI job executer. The root pane subset is saved again whenever a
 * server is added or removed. All fields except the first two are set only in initialization, so
 * the other members rely on it having run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using Common;
using Common.ActiveDirectoryConfigurationStorage;
using Common.Configuration;
using Common.Configuration.Resolvers;
using Common.Configuration.SubsetsInformation;
using Common.Services;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Helpers;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Cryptography;
using Enterprise.Configuration.Logging;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Configuration.Subsets.Subsets;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.HelpPresenting;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.InputServices;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.MmcActions;
using Enterprise.Ui.Mmc.Presentation.Presenters;
using Enterprise.Ui.Mmc.Presentation.ResultPane.View;
using Enterprise.Ui.Mmc.Presentation.Services;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;
using ExecutionContextAwareManualDrivenCurrentTimeProvider = Enterprise.Common.ExecutionContextAwareManualDrivenCurrentTimeProvider;

namespace Enterprise.Ui.Mmc.Presentation
{
    /// <summary>
    /// The console's snap-in, which MMC loads. Its root node shows the start page; under it, each connected server
    /// has a node with a child for each of its screens. The servers that the user connected stay in the user's
    /// start page subset, on the console, and are connected again when the console starts.
    /// </summary>
    [SnapInSettings("{ccf061c4-b4b1-405f-9af6-e04741f5e7e3}", DisplayName = "RENVILIA")]
    public sealed partial class RenviliaSnapIn : SnapIn
    {
        /// <summary>
        /// How long a server's subset, once loaded, is given again without asking the server.
        /// </summary>
        private static readonly TimeSpan ServerSubsetsCachePeriod = TimeSpan.FromSeconds(10);

        /// <summary>
        /// The console's help, beside the snap-in's assembly.
        /// </summary>
        private const string HelpFileName = "RENVILIA.chm";

        private readonly IResourceProvider _resourceProvider = ResourceProvider.Default;
        private readonly IComponentLogger _logger = new EmptyComponentLogger();
        /// <summary>
        /// Set in initialization. Before that, the property below returns null.
        /// </summary>
        private ServerConnectionManager _serverConnectionManager;
        private ISubsetTypeManager _subsetTypeManager;
        private IXmlSerializerProvider _xmlSerializerProvider;
        private IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
        private IDirectoryEntryFactory _directoryEntryFactory;
        /// <summary>
        /// This and the fields after it are set by the UI services setup during initialization.
        /// </summary>
        private IUiJobExecuter _uiJobExecuter;
        private MessageBoxPresenter _messageBoxPresenter;
        private HelpPresenter _helpPresenter;
        private IFilePathRequester _openFilePathRequester;
        private IUserNameRequester _userNameRequester;
        private IErrorViewModelPresenter _errorViewModelPresenter;
        private ICommonUiServices _commonUiServices;

        /// <summary>
        /// The connections to servers, whose nodes it adds under the root node.
        /// </summary>
        public IServerConnectionManager ServerConnectionManager
        {
            get { return _serverConnectionManager; }
        }

        /// <summary>
        /// The order matters here. The subset type manager and directory entry factory fields must
        /// be set before the UI services are made, because those services read them. The UI
        /// services must exist before the connection manager, which takes their dialog presenter.
        /// </summary>
        protected override void OnInitialize()
        {
            var subsetTypeManager = new SubsetTypeManager();
            _subsetTypeManager = subsetTypeManager;
            var subsetDescriptionProvider = new SubsetDescriptionProvider();
            // Serializers come from a store named "StoredSerializers". They are wrapped to support
            // nullable types and then cached, and both the subset serializers and the remote
            // managers use them.
            _xmlSerializerProvider = new XmlSerializersCache(new NullableTypesSupportingXmlSerializersProvider(new StoredXmlSerializersProvider("StoredSerializers")));
            var xmlSubsetSerializerProvider = new XmlSubsetSerializerProvider(subsetTypeManager, _xmlSerializerProvider);
            _xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
            // Configuration events are logged through the component logger at error severity.
            var storageParameters = new SerializableConfigurationStorageFactoryParameters(xmlSubsetSerializerProvider,
                new CryptographyCodecProvider(new TransparentCodec(), new NotSupportedCodec()),
                new ConfigurationLogger(new ComponentLoggerUntypedWrapper<ConfigurationEventType>(_logger, EventSeverity.Error), _resourceProvider));
            // The console manager raises this notifier. It is later aggregated into every server
            // connection, so screens also hear about changes to console-held subsets.
            var consoleSubsetUpdatingNotifier = new SubsetUpdatingNotifier();
            // Console subsets are resolved, using the subset descriptions, among three stores.
            // These are file storage under the machine-wide application data folder, file storage
            // under the user's folder, and the registry.
            IConfigurationManager consoleConfigurationManager = new StorageConfigurationManager(
                new LocalConsoleSubsetStorageFactoryResolver(subsetDescriptionProvider, _logger,
                    new FileStorageFactory(GetConsoleFolder(Environment.SpecialFolder.CommonApplicationData), storageParameters),
                    new FileStorageFactory(GetConsoleFolder(Environment.SpecialFolder.ApplicationData), storageParameters),
                    new RegistryStorageFactory(subsetDescriptionProvider, subsetTypeManager)),
                subsetTypeManager,
                consoleSubsetUpdatingNotifier);

            // One provider factory is shared by the remote configuration managers and by each
            // connection's provider.
            var providerFactory = new DisposableProviderFactoryAdapter(new WatchdogProviderFactory());
            var remoteConfigurationManagerFactory = new RemoteConfigurationManagerFactory(providerFactory, xmlSubsetSerializerProvider, subsetTypeManager);
            // One time provider drives the caching managers' expiry and the UI services' time.
            var currentTimeProvider = new ExecutionContextAwareManualDrivenCurrentTimeProvider(new ExecutionContextManager());
            // The connection manager calls this for each server name, and every call builds a
            // fresh notifier and caching manager. With the 10-second cache period, a subset read
            // at 0 s is reused for a read at 4 s, but a read at 12 s asks the server again.
            Func<string, ServerConnection> connect = serverName =>
            {
                var serverSubsetUpdatingNotifier = new SubsetUpdatingNotifier();
                var serverConfigurationManager = new CachingConfigurationManager(
                    subsetUpdatedEventRaiser => remoteConfigurationManagerFactory.GetConfigurationManager(serverName, subsetUpdatedEventRaiser),
                    subsetTypeManager, currentTimeProvider, ServerSubsetsCachePeriod, serverSubsetUpdatingNotifier);
                // Screens load and save through a manager that holds both the console's and the
                // server's managers. They hear updates from both notifiers. The caching server
                // manager is also passed on its own.
                return new ServerConnection(
                    serverName,
                    providerFactory.GetProvider(serverName),
                    new UserSpecificSubsetsRoutingConfigurationManager(
                        subsetDescriptionProvider,
                        subsetTypeManager,
                        consoleConfigurationManager,
                        serverConfigurationManager),
                    new AggregatedSubsetUpdatesEventSource(new ISubsetUpdatesEventSource[] { consoleSubsetUpdatingNotifier, serverSubsetUpdatingNotifier }),
                    serverConfigurationManager);
            };

            var directoryEntryFactory = new DirectoryEntryFactory(_logger, false, true);
            // Stored before the UI services are made, because the directory object picker there
            // reads this field.
            _directoryEntryFactory = directoryEntryFactory;
            CreateUiServices(currentTimeProvider);
            var activeDirectoryLogger = new ComponentLoggerUntypedWrapper<ActiveDirectoryLoggerEventType>(_logger, EventSeverity.Error);
            // Role-check exceptions are written to the logger as text.
            var productUserRoles = new ProductUserRoles(
                new DomainUserMemberOfUserRoleChecker(directoryEntryFactory, activeDirectoryLogger, _resourceProvider,
                    directoryEntryFactory, new GlobalRoleSidProvider(directoryEntryFactory, _resourceProvider, activeDirectoryLogger)),
                exception => _logger.Write(EventSeverity.Error, exception.ToString()));

            var rootPane = new RootPaneViewModel(_resourceProvider, productUserRoles) { VersionInfo = Constants.CurrentProductVersion.ToString() };
            RootNode = new ScopeNode { DisplayName = _resourceProvider.GetString_SnapIn_RootNodeName(), Tag = rootPane };
            // Each connected server's node is built by the server node method and added under the
            // root node.
            _serverConnectionManager = new ServerConnectionManager(RootNode, connect, CreateServerNode, _commonUiServices.DialogPresenter, _resourceProvider);

            // The same action goes both to the root pane view model and to the root pane's view,
            // so both refer to one action.
            var removeServerAction = new MmcAction(_resourceProvider.GetString_RootPane_RemoveServer(), _resourceProvider.GetString_RootPane_RemoveServerDescription(), "RemoveServer");
            rootPane.ServerConnectionManager = _serverConnectionManager;
            rootPane.ServerNodeContainer = _serverConnectionManager;
            rootPane.RemoveServerAction = removeServerAction;
            RootNode.ViewDescriptions.Add(CreateViewDescription(RootNode.DisplayName, new MmcPaneView(host =>
                {
                    // The host is handed to the view model when MMC builds the view, not at
                    // composition time.
                    rootPane.MmcControlHost = host;
                    return new RootPaneView { DataContext = rootPane };
                },
                removeServerAction)));

            // The subset is loaded once, and the watcher works on that instance. The same object
            // is saved whole after every add or remove, so the saved server list is whatever that
            // instance holds at that moment.
            var rootPaneSubset = consoleConfigurationManager.Load<IRootPaneSubset>();
            new RootNodeSubsetWatcher(productUserRoles) { ServerConnectionManager = _serverConnectionManager }.RootPaneSubset = rootPaneSubset;
            _serverConnectionManager.ConnectionAdded += serverName => consoleConfigurationManager.Save(rootPaneSubset);
            _serverConnectionManager.ConnectionRemoved += serverName => consoleConfigurationManager.Save(rootPaneSubset);
        }

        /// <summary>
        /// The console's UI services that the screens share: dialogs over the console, questions and notices, long
        /// operations with their progress, file, folder and directory object pickers, help, error and report windows.
        /// They are made on the snap-in's thread, the console's UI thread.
        /// </summary>
        private void CreateUiServices(ICurrentTimeProvider currentTimeProvider)
        {
            // Dialogs are shown over the snap-in.
            var dialogPresenter = new SnapInDialogPresenter(this);
            _uiJobExecuter = new UiJobExecuter();
            _messageBoxPresenter = new MessageBoxPresenter(dialogPresenter, _uiJobExecuter, _resourceProvider.GetString_SnapIn_RootNodeName());
            // Long operations report their errors through the message box presenter and use the UI
            // job executer.
            var asyncOperationPerformer = new TrackableAsyncOperationPerformer(dialogPresenter, _messageBoxPresenter, _uiJobExecuter);
            _helpPresenter = new HelpPresenter(Path.Combine(PathHelper.GetExecutingAssemblyDirectoryFullPath(), HelpFileName));
            // This requester, made with false, is kept for the licensing screen. A second one,
            // made with true, goes into the common services.
            _openFilePathRequester = new FileDialogPathRequester(dialogPresenter, false);
            var adObjectPicker = new AdObjectPicker(_directoryEntryFactory, dialogPresenter.ShowDialog);
            _userNameRequester = new UserNameRequester(adObjectPicker);
            _errorViewModelPresenter = new ErrorViewModelPresenter(dialogPresenter, _resourceProvider.GetString_SnapIn_RootNodeName());
            // The message box presenter fills two of the service slots. The licensing screen uses
            // the confirmation requester and the user notifier from this object.
            _commonUiServices = new CommonUiServices(
                new CommonServices(_resourceProvider, CultureInfo.CurrentCulture, currentTimeProvider),
                _subsetTypeManager,
                asyncOperationPerformer,
                new ReportPresenter(dialogPresenter, asyncOperationPerformer, _messageBoxPresenter, currentTimeProvider, _resourceProvider),
                adObjectPicker,
                _messageBoxPresenter,
                _messageBoxPresenter,
                new FileDialogPathRequester(dialogPresenter, true),
                new UserFolderRequester(dialogPresenter),
                _helpPresenter,
                dialogPresenter);
        }

        private ScopeNode CreateServerNode(ServerConnection connection)
        {
            // The node's Tag holds the connection.
            var serverNode = new ScopeNode { DisplayName = _resourceProvider.GetString_RootPane_ServerOnHost(connection.ServerName), Tag = connection };
            // The three DLP screens below share one settings container per server. It is built,
            // and its lists loaded from the server, only when the first of them asks for it. The
            // default Lazy mode builds it once even if two threads ask.
            var dlpSettingsContainer = new Lazy<DlpSettingsContainer>(() => CreateDlpSettingsContainer(connection));
            // Children appear in this order: dashboard, categories and policies, incidents,
            // reports, licensing.
            serverNode.Children.Add(CreateDlpDashboardNode(connection));
            serverNode.Children.Add(CreateDlpCategoriesAndPoliciesNode(connection, dlpSettingsContainer));
            serverNode.Children.Add(CreateDlpIncidentsNode(connection, dlpSettingsContainer));
            serverNode.Children.Add(CreateDlpReportsNode(connection, dlpSettingsContainer));
            serverNode.Children.Add(CreateLicensingNode(connection));
            serverNode.ActionsPaneItems.Add(CreateUpdaterSettingsAction(connection));
            return serverNode;
        }

        /// <summary>
        /// A screen's node: it holds the screen's view model, and its view shows the WPF view made for it.
        /// </summary>
        private static ScopeNode CreateScreenNode(string displayName, object viewModel, Func<IMmcControlHost, DependencyObject> createView, params MmcAction[] actions)
        {
            // The Tag holds the screen's view model. The view description carries the view factory
            // and the actions.
            var node = new ScopeNode { DisplayName = displayName, Tag = viewModel };
            node.ViewDescriptions.Add(CreateViewDescription(displayName, new MmcPaneView(createView, actions)));
            return node;
        }

        /// <summary>
        /// The server's DLP categories, kept current: each list is loaded again after it is updated.
        /// </summary>
        private DlpSettingsContainer CreateDlpSettingsContainer(ServerConnection connection)
        {
            var container = new DlpSettingsContainer(CultureInfo.CurrentUICulture);
            // The five lists are loaded through the connection's manager and tracked through its
            // aggregated update events.
            new PersistenceManager<DlpSettingsContainer>(container, _subsetTypeManager, _subsetTypeManager, connection.ConfigurationManager, connection.SubsetUpdatesEventSource)
                .AddPersistedProperty(() => container.SdfCategoryList, false)
                .AddPersistedProperty(() => container.QuoteFingerprintingCategoryList, false)
                .AddPersistedProperty(() => container.TemplateFingerprintingCategoryList, false)
                .AddPersistedProperty(() => container.DisabledSubcategoryList, false)
                .AddPersistedProperty(() => container.KeywordsCategoryList, false);

            // Its getter is the container's own, so it is kept current by hand.
            System.Action loadUpdateableCategoryList = () => container.UpdateableCategoryList = connection.ConfigurationManager.Load<IDlpGlobalUpdateableCategoryListSubset2>();
            // Loaded once now, then again each time the connection reports that subset as updated.
            loadUpdateableCategoryList();
            connection.SubsetUpdatesEventSource.SubscribeToSubsetUpdatedEvent(typeof(IDlpGlobalUpdateableCategoryListSubset2), loadUpdateableCategoryList);
            return container;
        }

        /// <summary>
        /// Loads a screen's data from its server off the console's thread; the load puts the data in on the console's
        /// thread. A load that fails is shown to the user, and the screen keeps what it showed.
        /// </summary>
        private void LoadInBackground(System.Action load)
        {
            // The load runs on a pool thread. It must therefore marshal its own UI changes, as the
            // licensing status action does.
            ThreadPool.QueueUserWorkItem(state => ExceptionHandling.CriticalExceptionSafeHandle(load, _messageBoxPresenter.PresentError));
        }

        /// <summary>
        /// The screen's action that loads its data from the server again.
        /// </summary>
        private MmcAction CreateRefreshAction(System.Action refresh)
        {
            // The command runs the given refresh as it is. Callers pass one that already loads in
            // the background.
            return new MmcAction(_resourceProvider.GetString_SnapIn_Refresh(), _resourceProvider.GetString_SnapIn_RefreshDescription(), "Refresh")
            {
                Command = new CommandSkeleton(refresh)
            };
        }

        /// <summary>
        /// A settings dialog's presenter, with the views of the view factory; made when its first dialog is shown (see
        /// <see cref="DeferredSettingsDialogPresenter"/>).
        /// </summary>
        private ISettingsDialogPresenter CreateSettingsDialogPresenter(IViewFactory viewFactory)
        {
            // A new data edit dialog presenter is made for each settings presenter.
            return new SettingsDialogPresenter(_commonUiServices.TrackableAsyncOperationPerformer, _resourceProvider, _commonUiServices.HelpExecuter,
                viewFactory, _commonUiServices.DialogPresenter, CreateDataEditDialogPresenter());
        }

        private IDataEditDialogPresenter CreateDataEditDialogPresenter()
        {
            return new DataEditDialogPresenter(_commonUiServices.HelpExecuter, _commonUiServices.DialogPresenter, new EditingDialogFactory(), true);
        }

        private static FormViewDescription CreateViewDescription(string displayName, MmcPaneView paneView)
        {
            // MMC creates an MmcFormView hosting an MmcFormViewControl. The Tag carries the pane
            // view that builds the WPF content and lists the actions.
            return new FormViewDescription
            {
                DisplayName = displayName,
                ViewType = typeof(MmcFormView),
                ControlType = typeof(MmcFormViewControl),
                Tag = paneView
            };
        }

        /// <summary>
        /// The console's folder of its settings under the special folder: the machine's or the user's.
        /// </summary>
        private static string GetConsoleFolder(Environment.SpecialFolder specialFolder)
        {
            // The path is two fixed folder names joined under the special folder.
            // CommonApplicationData gives the machine-wide copy, and ApplicationData gives the
            // current user's.
            return Path.Combine(Environment.GetFolderPath(specialFolder), "Daldario Lab", "RENVILIA Console");
        }

        /// <summary>
        /// A settings dialog presenter made when a dialog is first shown: its views are WPF's, whose assemblies a
        /// console without WPF does not have, so composing a screen does not name them.
        /// </summary>
        private sealed class DeferredSettingsDialogPresenter : ISettingsDialogPresenter
        {
            private readonly Lazy<ISettingsDialogPresenter> _presenter;

            public DeferredSettingsDialogPresenter(Func<ISettingsDialogPresenter> createPresenter)
            {
                // The default Lazy mode runs the factory once, on the first call of either method
                // below.
                _presenter = new Lazy<ISettingsDialogPresenter>(createPresenter);
            }

            public void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, Action<TViewModel> processChanges,
                IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                _presenter.Value.EditData(editDialogCaption, viewModel, processChanges, editStartedQueue);
            }

            public void EditPersistedData<TModel, TViewModel>(string editDialogCaption, string loadDataMessage, Func<TModel> loadData,
                Action<TModel> saveData, Func<TModel, TViewModel> createViewModel, Func<TModel, ValidationResult> validate,
                Func<System.Action> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                _presenter.Value.EditPersistedData(editDialogCaption, loadDataMessage, loadData, saveData, createViewModel, validate, processChanges,
                    editStartedQueue);
            }
        }
    }
}
