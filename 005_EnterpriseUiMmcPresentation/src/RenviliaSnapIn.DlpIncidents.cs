/*
 * Builds the scope node for one server's DLP incidents screen. The incidents come from the
 * server's IMetadataProvider. For each metadata item, itemsSource deserializes its XML into a
 * DlpIncident and then wraps it through IncidentArguments.CreateViewModel. The pageable view model
 * pages that source, sending remote calls to its own queue and results to _uiJobExecuter. The pane
 * combines paging, the details presenter, status updates, filters, file saving and the backup and
 * restore wizards, which share one archive storage. DetailsPresenter and IncidentArguments are
 * nested helpers: the first defers the WPF details dialog, and the second holds what every list
 * item needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Backup.MetadataStore;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.FileStorageRemoteInterfaces;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Scanning.Dlp.Incidents;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.FileStorage;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.FileStorage;
using Enterprise.Ui.Mmc.Presentation.Logging;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;
using Renvilia.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the DLP incidents, with their backup and restore. The incidents are the
        /// server's store's, read and changed through its services; the list's filters are the user's, kept on the
        /// console.
        /// </summary>
        private ScopeNode CreateDlpIncidentsNode(ServerConnection connection, Lazy<DlpSettingsContainer> dlpSettingsContainer)
        {
            // These services come from the connection's provider; metadataProvider is shared by
            // the items source, the archiver and the backup wizard, so all of them read the same
            // store.
            var metadataProvider = connection.Provider.GetService<IMetadataProvider>();
            var incidentsUpdater = connection.Provider.GetService<IDlpIncidentsUpdater>();
            var incidentDeleter = connection.Provider.GetService<IDlpIncidentDeleter>();
            var commonServices = _commonUiServices.CommonServices;
            var xmlSerializerProvider = _xmlSerializerProvider;

            // Categories and policies are passed as delegates, so dlpSettingsContainer.Value is
            // first read, and the policy subset loaded, only when an incident view model invokes
            // them; every call of the policies delegate calls Load again.
            var incidentArguments = new IncidentArguments(
                new EnumValueAttributeBasedValueLocalizer<DlpIncidentAction>(_resourceProvider),
                new EnumValueAttributeBasedValueLocalizer<DlpIncidentSeverity>(_resourceProvider),
                new EnumValueAttributeBasedValueLocalizer<DlpIncidentStatus>(_resourceProvider),
                () => new DlpCategoriesDescriber(dlpSettingsContainer.Value, _resourceProvider).GetCategoryDescriptions(),
                () => connection.ConfigurationManager.Load<IDlpPolicySubset>().Items.Cast<IDlpPolicy>(),
                commonServices);
            // Each metadata's Xml is deserialized as a DlpIncident and paired with the metadata;
            // the same itemsSource instance fills three of the pageable view model's parameters.
            var itemsSource = new DlpIncidentsItemsSource<RenviliaDlpIncidentViewModel, DlpIncident>(metadataProvider,
                metadata => incidentArguments.CreateViewModel(metadata, xmlSerializerProvider.Deserialize<DlpIncident>(metadata.Xml)));
            // This queue is given both to the pageable view model and, below, to the async command
            // executer factory, so paging calls and the wizards' commands share it.
            var remoteCallExecuter = new JobExecuteQueue(JobExecuterCleanupBehaviour.BreakAll);
            var pageableViewModel = new DlpIncidentsAsyncPageableViewModel<RenviliaDlpIncidentViewModel, DlpIncident>(new PageNavigatorViewModel(),
                itemsSource, itemsSource, itemsSource, remoteCallExecuter, _uiJobExecuter, _messageBoxPresenter,
                new EmptyReactiveEventPublisher<AsyncPageableViewModelEvents>());

            // One saver serves both the list pane and every details view model; the last argument
            // is the text shown when an attached object is missing.
            var fileSaver = new StorageFileSaver(connection.Provider.GetService<IFileContentProvider>(), _commonUiServices.UserFolderRequester,
                _commonUiServices.SaveFilePathRequester, _commonUiServices.UserNotifier, _commonUiServices.TrackableAsyncOperationPerformer,
                _resourceProvider, new LocalFileOperations(), _resourceProvider.GetString_DlpIncidents_AttachedObjectNotFound());
            // The status dialog's presenter names WPF's views in virtual methods, which Mono cannot load: there the
            // incidents' status dialog does not open, and the rest of the screen works without it.
            IDataEditDialogPresenter dataEditDialogPresenter = IsWpfLoadable() ? CreateDataEditDialogPresenter() : null;
            // One extractor instance is shared by every details view model that createDetails
            // builds.
            var detectionContextPartsExtractor = new DlpDetectionContextPartsExtractor();
            // Builds a new details view model each call, keyed by the incident's MetadataId; it
            // can receive a null dataEditDialogPresenter.
            Func<RenviliaDlpIncidentViewModel, RenviliaDlpIncidentDetailsViewModel> createDetails = incident =>
                new RenviliaDlpIncidentDetailsViewModel(incidentsUpdater, incident.MetadataId, pageableViewModel, fileSaver, _resourceProvider,
                    _commonUiServices.HelpExecuter, _commonUiServices.TrackableAsyncOperationPerformer, detectionContextPartsExtractor,
                    _commonUiServices.ConfirmationRequester, _commonUiServices.UserNotifier, dataEditDialogPresenter, _logger);

            // The same incidentsUpdater is used here and in the details view models, so status
            // changes from the list and from the details dialog go through one service.
            var statusUpdateRequester = new DlpIncidentsStatusUpdateRequester(_commonUiServices.TrackableAsyncOperationPerformer, incidentsUpdater,
                _resourceProvider, dataEditDialogPresenter, new EmptyQueue<EditingViewModel<DlpIncidentStatusUpdateViewModel>>(),
                _commonUiServices.ConfirmationRequester);
            // The same factory instance is given to the filters view model and to its serializer,
            // and both take the current time from CurrentTimeProvider.
            var filterExpressionFactory = new RenviliaIncidentFilterExpressionFactory(_resourceProvider, commonServices.CurrentTimeProvider);
            var filtersViewModel = new RenviliaDlpIncidentsFiltersViewModel(filterExpressionFactory,
                new DlpFiltersSerializer(connection.ConfigurationManager, _subsetTypeManager, filterExpressionFactory), _resourceProvider);
            // The permanent column settings are checked against the store's schema definitions
            // before the column definitions are made; ToArray evaluates the sequence once.
            var columnDefinitions = ColumnDefinitionsFactory.CreateColumnDefinitions(
                new RenviliaDlpIncidentsPermanentColumnSettingsFactory(new DlpIncidentsPermanentColumnSettingsValidator(new DlpIncidentsStoreSchemaDefinitions()))
                    .Create(_resourceProvider).ToArray());

            // Sharing remoteCallExecuter puts the backup and restore commands on the same queue as
            // paging.
            var asyncCommandExecuterFactory = new AsyncCommandExecuterFactory(remoteCallExecuter, _uiJobExecuter);
            // One archive storage, stamped with Constants.CurrentProductVersion, is shared by the
            // archiver and the restorer below.
            var archiveStorage = new ArchiveStorage<DlpIncident>(new StreamStorage(), xmlSerializerProvider, _resourceProvider, Constants.CurrentProductVersion);
            // The archiver records Environment.UserName, the account running the console, and is
            // given incidentDeleter together with a history record factory that reads the current
            // time.
            var archiver = new IncidentsArchiver<DlpIncident>(metadataProvider, connection.Provider.GetService<IDlpIncidentFileContentProvider>(),
                xmlSerializerProvider, archiveStorage, incidentDeleter, Environment.UserName, new DlpIncidentHistoryRecordFactory(commonServices.CurrentTimeProvider),
                _logger, connection.Provider.GetService<IDlpIncidentArchivingEventLogger>());
            // The backup wizard gets pageableViewModel, so it works from the same paged list the
            // user sees.
            var backupWizardFactory = new DlpIncidentsBackupWizardFactory<RenviliaDlpIncidentViewModel, DlpIncident>(pageableViewModel,
                _commonUiServices.ConfirmationRequester, _commonUiServices.HelpExecuter, archiver, _resourceProvider, _commonUiServices.SaveFilePathRequester,
                _commonUiServices.UserNotifier, commonServices.FormatProvider, _uiJobExecuter, _commonUiServices.TrackableAsyncOperationPerformer,
                metadataProvider, _logger, asyncCommandExecuterFactory);
            // The restore wizard is typed on the base incident view model, not on
            // RenviliaDlpIncidentViewModel.
            var restoreWizardFactory = new DlpIncidentsRestoreWizardFactory<DlpIncidentViewModelBase<DlpIncident>>(_commonUiServices.ConfirmationRequester,
                _commonUiServices.HelpExecuter,
                new IncidentsRestorer<DlpIncident>(archiveStorage, connection.Provider.GetService<IIncidentRestorerService<DlpIncident>>(), _logger),
                _resourceProvider, _openFilePathRequester, _commonUiServices.UserNotifier, commonServices.FormatProvider, _uiJobExecuter,
                asyncCommandExecuterFactory);

            // The wizard presenters receive CreateWizard as a method group, so a wizard is created
            // only when its presenter invokes that delegate.
            var pane = new DlpIncidentsPaneViewModel<RenviliaDlpIncidentViewModel, DlpIncident>(itemsSource, pageableViewModel, columnDefinitions, fileSaver,
                new DetailsPresenter(createDetails, _resourceProvider, _commonUiServices.HelpExecuter, _commonUiServices.DialogPresenter),
                statusUpdateRequester, _resourceProvider, incidentDeleter, _commonUiServices.TrackableAsyncOperationPerformer,
                _commonUiServices.ConfirmationRequester,
                new DlpIncidentsBackupAndRestoreWizardPresenter(_commonUiServices.DialogPresenter, backupWizardFactory.CreateWizard,
                    _resourceProvider.GetString_DlpIncidentsBackup_BackupWizardTitle()),
                new DlpIncidentsBackupAndRestoreWizardPresenter(_commonUiServices.DialogPresenter, restoreWizardFactory.CreateWizard,
                    _resourceProvider.GetString_DlpIncidentsBackup_RestoreWizardTitle()),
                filtersViewModel);
            // The pane reloads its page when the page changes; a filter applied on the first page, and the view shown,
            // load it too.
            filtersViewModel.FiltersApplied += filteringExpression => pageableViewModel.ReloadPage();
            // No refresh action is passed here, unlike the dashboard and reports nodes.
            return CreateScreenNode(_resourceProvider.GetString_SnapIn_DlpIncidentsNodeName(), pane, host =>
            {
                // Each created view starts by reloading the current page; the pane view model is
                // shared across views.
                pageableViewModel.ReloadPage();
                return new DlpIncidentsPane { DataContext = pane };
            });
        }

        /// <summary>
        /// Type.GetType with an assembly-qualified name and no throw flag returns null when the
        /// type cannot be found, so a non-null result means PresentationFramework is loadable; the
        /// check runs again on each call.
        /// </summary>
        private static bool IsWpfLoadable()
        {
            return Type.GetType("System.Windows.FrameworkElement, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null;
        }

        /// <summary>
        /// Shows an incident's details in their dialog. The dialog's view is WPF, which Mono lacks: the presenter that
        /// shows it is made when the first dialog opens, and the details' view model is made without it.
        /// </summary>
        private sealed class DetailsPresenter : IDlpIncidentDetailsPresenter<RenviliaDlpIncidentViewModel, DlpIncident, RenviliaDlpIncidentDetailsViewModel>
        {
            /// <summary>
            /// Used by both members: directly by GetIncidentDetailsViewModel and, through the lazy
            /// presenter, by the dialog.
            /// </summary>
            private readonly Func<RenviliaDlpIncidentViewModel, RenviliaDlpIncidentDetailsViewModel> _createDetails;
            private readonly Lazy<IDlpIncidentDetailsPresenter<RenviliaDlpIncidentViewModel, DlpIncident, RenviliaDlpIncidentDetailsViewModel>> _dialogPresenter;

            public DetailsPresenter(Func<RenviliaDlpIncidentViewModel, RenviliaDlpIncidentDetailsViewModel> createDetails, IResourceProvider resourceProvider,
                IHelpExecuter helpExecuter, IDialogPresenter dialogPresenter)
            {
                _createDetails = createDetails;
                // Only ShowDlpIncidentDetails reads Value, so DlpIncidentDetailsView is referenced
                // only when a dialog is requested; after that, the one built presenter serves
                // every later call.
                _dialogPresenter = new Lazy<IDlpIncidentDetailsPresenter<RenviliaDlpIncidentViewModel, DlpIncident, RenviliaDlpIncidentDetailsViewModel>>(() =>
                    new DlpIncidentDetailsPresenter<RenviliaDlpIncidentViewModel, DlpIncident, RenviliaDlpIncidentDetailsViewModel>(resourceProvider,
                        createDetails, details => new DlpIncidentDetailsView { DataContext = details }, helpExecuter, dialogPresenter,
                        new EmptyQueue<EditingViewModel<RenviliaDlpIncidentDetailsViewModel>>()));
            }

            public void ShowDlpIncidentDetails(RenviliaDlpIncidentViewModel incidentViewModel)
            {
                // The first call builds the dialog presenter; it shares createDetails with this
                // class, so the dialog and GetIncidentDetailsViewModel build details the same way.
                _dialogPresenter.Value.ShowDlpIncidentDetails(incidentViewModel);
            }

            public RenviliaDlpIncidentDetailsViewModel GetIncidentDetailsViewModel(RenviliaDlpIncidentViewModel incidentViewModel)
            {
                // A new details view model is returned on each call; nothing is cached.
                return _createDetails(incidentViewModel);
            }
        }

        /// <summary>
        /// What every incident of the list is shown with: the display texts of its action, severity and status, the
        /// server's categories and policies, the console's common services.
        /// </summary>
        private sealed class IncidentArguments
        {
            private readonly IEnumValueLocalizer<DlpIncidentAction> _actionLocalizer;
            private readonly IEnumValueLocalizer<DlpIncidentSeverity> _severityLocalizer;
            private readonly IEnumValueLocalizer<DlpIncidentStatus> _statusLocalizer;
            /// <summary>
            /// Each list item receives these same delegates, and they are evaluated only when
            /// invoked, so categories and policies are read at that moment, not when the list is
            /// built.
            /// </summary>
            private readonly Func<IEnumerable<DlpCategoryDescription>> _categories;
            private readonly Func<IEnumerable<IDlpPolicy>> _policies;
            private readonly CommonServices _commonServices;

            public IncidentArguments(IEnumValueLocalizer<DlpIncidentAction> actionLocalizer, IEnumValueLocalizer<DlpIncidentSeverity> severityLocalizer,
                IEnumValueLocalizer<DlpIncidentStatus> statusLocalizer, Func<IEnumerable<DlpCategoryDescription>> categories,
                Func<IEnumerable<IDlpPolicy>> policies, CommonServices commonServices)
            {
                _actionLocalizer = actionLocalizer;
                _severityLocalizer = severityLocalizer;
                _statusLocalizer = statusLocalizer;
                _categories = categories;
                _policies = policies;
                _commonServices = commonServices;
            }

            /// <summary>
            /// The list's item of the stored incident; its attached object is the message stored under its metadata.
            /// </summary>
            public RenviliaDlpIncidentViewModel CreateViewModel(Metadata metadata, DlpIncident incident)
            {
                // MetadataId is used twice, as the item's id and as the key of its attached
                // message, which is also given the incident's display id.
                return new RenviliaDlpIncidentViewModel(incident, new DlpIncidentViewModelArguments(metadata.MetadataId,
                    new DlpIncidentAttachedMessage(metadata.MetadataId, incident.IncidentDisplayId),
                    _actionLocalizer, _severityLocalizer, _statusLocalizer, _categories, _policies, _commonServices));
            }
        }
    }
}
