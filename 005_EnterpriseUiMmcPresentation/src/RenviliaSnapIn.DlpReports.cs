/*
 * Builds the scope node for one server's DLP reports screen. The report task lists are kept in a
 * container that is loaded through the connection's configuration manager and reloaded whenever
 * either task subset is updated. Ready reports are read through a new RemoteConfigManager on the
 * server's settings service. DlpReportViewModelsFactory receives the lists, three task settings
 * managers (incidents-based, KPI and policies statistics) and the reload delegates, and it
 * supplies the pane's two list view models. ReportsServiceProvider wraps the server's task runner
 * so that every report it creates triggers a reload of the ready reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.Configuration;
using Configuration.SecurityForExchange.Dlp;
using Configuration.SecurityForExchange.Dlp.Reports;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Scheduling;
using Enterprise.Configuration.Transport;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Configuration.Validation;
using Enterprise.Statistics;
using Enterprise.Statistics.Reports.Dlp;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;
using ValidationResult = Enterprise.Configuration.Validation.ValidationResult;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the DLP reports and their scheduled tasks: the report tasks of the server,
        /// kept current, and its ready reports, read again after a report is made or deleted.
        /// </summary>
        private ScopeNode CreateDlpReportsNode(ServerConnection connection, Lazy<DlpSettingsContainer> dlpSettingsContainer)
        {
            IConfigurationManager configuration = connection.ConfigurationManager;
            var currentTimeProvider = _commonUiServices.CommonServices.CurrentTimeProvider;
            var xmlSerializerProvider = _xmlSerializerProvider;
            var subsetSerializerProvider = _xmlSubsetSerializerProvider;
            // One time zone manager is shared by the interceptor and the factory, so schedules are
            // adjusted and shown with the same zones.
            var timeZoneManager = new TimeZoneInfoSubsetManager(_subsetTypeManager, currentTimeProvider);
            // A single interceptor serves all three task settings managers, each of which calls it
            // on a task's schedule settings before saving.
            var taskSettingsUpdatedInterceptor = new DlpReportsTaskSettingsUpdatedInterceptor(currentTimeProvider, timeZoneManager);
            System.Action loadTaskLists;
            // The container is returned at once, with empty lists; the loader comes back through
            // the out parameter, so refresh can call it.
            var taskLists = CreateReportGenerationTaskListContainer(connection, out loadTaskLists);
            // The ready reports are the server's: it adds one when it runs a task, so the list is read from the server
            // itself, not from the console's cache of its subsets.
            DlpReportsListViewModel readyReports = null;
            // The closure reads readyReports only inside the UI job, and the variable is assigned
            // once the pane exists below, so the delegate must not run before that assignment.
            System.Action reloadReadyReports = () =>
            {
                // A new RemoteConfigManager with a new notifier is built on every reload, so each
                // reload reads the subset from the server.
                var list = new RemoteConfigManager(connection.Provider.GetService<ISettingsService>(), subsetSerializerProvider, new SubsetUpdatingNotifier(),
                    _subsetTypeManager).Load<IDlpReadyReportSubset>();
                _uiJobExecuter.Add(() => readyReports.Settings = list);
            };

            // The policies statistics manager reuses the incidents-based task settings type and
            // differs only in its dialog's view factory.
            var factory = new DlpReportViewModelsFactory(new DlpReportViewModelsFactoryArguments(
                _commonUiServices,
                new ReportsServiceProvider(connection.Provider, reloadReadyReports),
                subsetSerializerProvider,
                xmlSerializerProvider,
                taskLists,
                new AdObjectsEditableListViewModelArguments(new UnorderedJobExecuterFactory().CreateJobExecuter(new BackgroundTaskJobExceptionHandlingStrategy(), _logger),
                    _directoryEntryFactory, SynchronizationContext.Current, _resourceProvider, new SubsetValidator()),
                CreateReportTaskSettingsManagerArguments<IDlpIncidentsBasedReportGenerationTaskSettings>(configuration,
                    new DeferredSettingsDialogPresenter(() => CreateSettingsDialogPresenter(new DlpIncidentsBasedReportTaskSettingsViewFactory())), taskSettingsUpdatedInterceptor),
                CreateReportTaskSettingsManagerArguments<IDlpKpiReportGenerationTaskSettings>(configuration,
                    new DeferredSettingsDialogPresenter(() => CreateSettingsDialogPresenter(new DlpKpiReportTaskSettingsViewFactory())), taskSettingsUpdatedInterceptor),
                CreateReportTaskSettingsManagerArguments<IDlpIncidentsBasedReportGenerationTaskSettings>(configuration,
                    new DeferredSettingsDialogPresenter(() => CreateSettingsDialogPresenter(new DlpPoliciesStatisticsReportTaskSettingsViewFactory())), taskSettingsUpdatedInterceptor),
                reloadReadyReports,
                timeZoneManager,
                () => dlpSettingsContainer.Value.GetAllCategories(),
                () => configuration.Load<IDlpPolicySubset>().Items,
                () => RenviliaSortedPropertiesProvider.GetAllProperties(new SortedPropertyFactory(_subsetTypeManager, _resourceProvider), _resourceProvider),
                new EmptyQueue<DlpReadyReportViewModel[]>(),
                new EmptyQueue<EditingViewModel<DlpIncidentsBasedReportExtendedSettingsViewModel>>(),
                new EmptyQueue<EditingViewModel<DlpIncidentsBasedReportTaskExtendedSettingsViewModel>>(),
                new EmptyQueue<EditingViewModel<DlpKpiReportTaskSettingsViewModel>>(),
                new EmptyQueue<EditingViewModel<DlpIncidentsBasedReportTaskSettingsViewModel>>(),
                true));
            // The factory creates both lists, and the ready reports list is taken back from the
            // pane so the reload delegate can reach it.
            var pane = new DlpReportsPaneViewModel(factory.CreateDlpReportGenerationTasksListViewModel(), factory.CreateDlpReportsListViewModel());
            readyReports = pane.ReportsViewModel;
            // An empty subset is set until the first reload, so the list never binds to null.
            readyReports.Settings = _subsetTypeManager.CreateObject<IDlpReadyReportSubset>();
            // Task lists load before ready reports, inside one background delegate; if loading the
            // task lists throws, the ready reports are not reloaded.
            System.Action refresh = () => LoadInBackground(() =>
            {
                loadTaskLists();
                reloadReadyReports();
            });
            return CreateScreenNode(_resourceProvider.GetString_SnapIn_DlpReportsNodeName(), pane,
                host =>
                {
                    refresh();
                    return new DlpReportsPane { DataContext = pane };
                },
                CreateRefreshAction(refresh));
        }

        /// <summary>
        /// The server's report task lists, loaded by <paramref name="loadTaskLists"/>, and again (their users told) after
        /// either list is updated.
        /// </summary>
        private ReportGenerationTaskListContainer CreateReportGenerationTaskListContainer(ServerConnection connection, out System.Action loadTaskLists)
        {
            // Both lists are assigned before NotifySettingsUpdated in one UI job, so listeners
            // never see one list updated and the other stale.
            var container = new ReportGenerationTaskListContainer();
            loadTaskLists = () =>
            {
                var incidentsBasedTaskList = connection.ConfigurationManager.Load<IDlpIncidentsBasedReportGenerationTaskSettingsSubset>();
                var systemKpiTaskList = connection.ConfigurationManager.Load<IDlpKpiReportGenerationTaskSettingsSubset>();
                _uiJobExecuter.Add(() =>
                {
                    container.IncidentsBasedTaskList = incidentsBasedTaskList;
                    container.SystemKpiTaskList = systemKpiTaskList;
                    container.NotifySettingsUpdated();
                });
            };
            container.IncidentsBasedTaskList = _subsetTypeManager.CreateObject<IDlpIncidentsBasedReportGenerationTaskSettingsSubset>();
            container.SystemKpiTaskList = _subsetTypeManager.CreateObject<IDlpKpiReportGenerationTaskSettingsSubset>();
            // Both subscriptions use the same delegate, so an update to either subset reloads both
            // lists; each call of this method adds another pair of subscriptions.
            connection.SubsetUpdatesEventSource.SubscribeToSubsetUpdatedEvent(typeof(IDlpIncidentsBasedReportGenerationTaskSettingsSubset), loadTaskLists);
            connection.SubsetUpdatesEventSource.SubscribeToSubsetUpdatedEvent(typeof(IDlpKpiReportGenerationTaskSettingsSubset), loadTaskLists);
            return container;
        }

        private TaskSettingsManagerArguments<TTaskSettings> CreateReportTaskSettingsManagerArguments<TTaskSettings>(IConfigurationManager configuration,
            ISettingsDialogPresenter taskSettingsDialogPresenter, DlpReportsTaskSettingsUpdatedInterceptor taskSettingsUpdatedInterceptor)
            where TTaskSettings : class, IDlpReportGenerationTaskSettings
        {
            // The last argument is the save hook: before a task is saved, its schedule settings go
            // through the interceptor.
            return new TaskSettingsManagerArguments<TTaskSettings>(
                taskSettingsDialogPresenter,
                new StubLoader(),
                _resourceProvider.GetString_Reports_TaskSettings(),
                _resourceProvider.GetString_Reports_TaskEnterUniqueName(),
                _resourceProvider.GetString_Reports_TaskRemoveQuestionMessage(),
                _resourceProvider.GetString_Reports_TaskRemovingMessage(),
                new SubsetAttributesValidator<TTaskSettings>(new SubsetValidator()),
                _commonUiServices.TrackableAsyncOperationPerformer,
                configuration,
                _commonUiServices.ConfirmationRequester,
                _subsetTypeManager,
                task => taskSettingsUpdatedInterceptor.UpdateSubsetBeforeSave(task.ReportGenerationTaskScheduleSettings));
        }

        /// <summary>
        /// A task's settings are checked with the validator attributes of its properties.
        /// </summary>
        private sealed class SubsetAttributesValidator<T> : IValidator<T>
        {
            private readonly ISubsetValidator _subsetValidator;

            public SubsetAttributesValidator(ISubsetValidator subsetValidator)
            {
                _subsetValidator = subsetValidator;
            }

            public ValidationResult Validate(T value)
            {
                // Each subset validation result becomes one message; the array is empty when no
                // attribute check fails.
                return new ValidationResult(_subsetValidator.Validate(value).Select(result => result.Message).ToArray());
            }
        }

        /// <summary>
        /// The server's services for the reports' screen; a task that the server runs adds a ready report there, so
        /// after it the ready reports are read again.
        /// </summary>
        private sealed class ReportsServiceProvider : IProvider, IDlpReportGenerationTaskRunner
        {
            private readonly IProvider _provider;
            private readonly System.Action _reloadReadyReports;

            public ReportsServiceProvider(IProvider provider, System.Action reloadReadyReports)
            {
                _provider = provider;
                _reloadReadyReports = reloadReadyReports;
            }

            public object GetService(Type serviceType)
            {
                // Only the task runner is answered with this wrapper; every other service is
                // passed through to the server's provider.
                return serviceType == typeof(IDlpReportGenerationTaskRunner) ? this : _provider.GetService(serviceType);
            }

            public Report CreateAndStoreReport(string taskId)
            {
                // The server's runner is requested again on every call, and the ready reports
                // reload only after it returns; if it throws, no reload happens.
                Report report = _provider.GetService<IDlpReportGenerationTaskRunner>().CreateAndStoreReport(taskId);
                _reloadReadyReports();
                return report;
            }
        }
    }
}
