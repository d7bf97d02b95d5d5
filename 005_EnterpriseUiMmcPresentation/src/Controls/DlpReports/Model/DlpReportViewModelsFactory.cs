/*
 * Builds the view models of the DLP incident reports page from one shared set of arguments: the
 * list of report generation tasks and the list of ready reports. Both public entry points fan out
 * into private helpers that assemble per-report-type settings view models, dialog presenters,
 * validators and default settings. Many helpers are handed on as delegates, so the receiving view
 * models create fresh instances when they need them. Task settings managers are tied to the shared
 * task list container in both directions through SettingsUpdated handlers. Four report types are
 * covered: detailed incidents, users statistics, policies statistics and KPI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;
using Enterprise.Common.IO;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Statistics.Reports;
using Enterprise.Statistics.Reports.Dlp;
using Enterprise.Statistics.Reports.Dlp.DetailedIncidents;
using Enterprise.Statistics.Reports.Dlp.DlpKpiReport;
using Enterprise.Statistics.Reports.Dlp.PoliciesStatistics;
using Enterprise.Statistics.Reports.Dlp.UsersStatistics;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.View.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewFactory;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.Kpi;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.PoliciesStatistics;
using Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Presentation.Presenters;
using Enterprise.Ui.Mmc.Presentation.TaskManaging;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Validation;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model
{
    /// <summary>
    /// Создает view-модели страницы "Отчеты о DLP-инцидентах"
    /// </summary>
    public sealed class DlpReportViewModelsFactory
    {
        /// <summary>
        /// Holds every dependency the factory uses. Values reached through it, such as the
        /// container's current task lists, are read when each method runs rather than copied at
        /// construction.
        /// </summary>
        private readonly DlpReportViewModelsFactoryArguments _arguments;

        /// <summary>
        /// Создает фабрику
        /// </summary>
        /// <param name="arguments">Параметры фабрики</param>
        public DlpReportViewModelsFactory(DlpReportViewModelsFactoryArguments arguments)
        {
            // Stored as given; nothing is built until one of the public Create methods is called.
            _arguments = arguments;
        }

        /// <summary>
        /// Создает view-модель списка задач формирования отчетов
        /// </summary>
        public DlpReportGenerationTaskListViewModel CreateDlpReportGenerationTasksListViewModel()
        {
            // Arguments are positional: task managers for detailed incidents, users statistics,
            // KPI and policies statistics, in that order. Detailed incidents and users statistics
            // share one builder and differ only in default settings, settings view model creator
            // and the three help topic IDs of the task dialog tabs. The two task list getters are
            // passed as method groups, not as values, so the list view model always reads the
            // container's current lists.
            return new DlpReportGenerationTaskListViewModel(
                ColumnDefinitionsFactory.CreateColumnDefinitions(DlpReportsColumnSettingsFactory.CreateDlpReportGenerationTasksPermanentColumnSettings(_arguments.CommonServices.ResourceProvider)),
                CreateIncidentsBasedReportTaskSettingsManager(new DlpIncidentsBasedReportTaskSettingsInitializer(
                    _arguments.CommonServices.ResourceProvider,
                    CreateDefaultDetailedIncidentsReportSettings,
                    DlpReportType.DetailedIncidentsReport), CreateDlpIncidentsDetailedReportTaskSettingsViewModel,
                    "DlpReport_IncidentsDetailedTaskSettingsCommonTab",
                    "DlpReport_IncidentsDetailedTaskSettingsAdditionalTab",
                    "DlpReport_IncidentsDetailedTaskSettingsScheduleTab"),

                CreateIncidentsBasedReportTaskSettingsManager(new DlpIncidentsBasedReportTaskSettingsInitializer(
                    _arguments.CommonServices.ResourceProvider,
                    CreateDefaultUsersStatisticsReportSettings,
                    DlpReportType.UsersStatisticsReport), CreateDlpUsersStatisticsReportTaskSettingsViewModel,
                    "DlpReport_UsersStatisticsTaskSettingsCommonTab",
                    "DlpReport_UsersStatisticsTaskSettingsAdditionalTab",
                    "DlpReport_UsersStatisticsTaskSettingsScheduleTab"),

                CreateKpiReportTaskSettingsManager(new DlpKpiReportTaskSettingsInitializer(_arguments.CommonServices.ResourceProvider, _arguments.CommonUiServices.ObjectCreator)),

                CreatePoliciesStatisticsReportTaskSettingsManager(new DlpIncidentsBasedReportTaskSettingsInitializer(
                    _arguments.CommonServices.ResourceProvider,
                    CreateDefaultPoliciesStatisticsReportSettings,
                    DlpReportType.PoliciesStatisticsReport)),
                _arguments.CommonServices,
                _arguments.TimeZoneManager,
                new ReportGenerationTaskManualLauncher(
                    _arguments.ServiceProvider.GetService<IDlpReportGenerationTaskRunner>(),
                    _arguments.CommonUiServices.TrackableAsyncOperationPerformer,
                    _arguments.CommonUiServices.ReportPresenter,
                    _arguments.CommonServices.ResourceProvider),
                GetIncidentsBasedTaskList,
                GetSystemKpiTaskList);
        }

        /// <summary>
        /// Returns whatever incidents-based list the container holds at call time. The
        /// SettingsUpdated handlers below replace that list, so a value captured once would go
        /// stale.
        /// </summary>
        private IDlpIncidentsBasedReportGenerationTaskSettingsSubset GetIncidentsBasedTaskList()
        {
            return _arguments.TaskListContainer.IncidentsBasedTaskList;
        }

        /// <summary>
        /// Same as the incidents-based getter, for the KPI task list.
        /// </summary>
        private IDlpKpiReportGenerationTaskSettingsSubset GetSystemKpiTaskList()
        {
            return _arguments.TaskListContainer.SystemKpiTaskList;
        }

        /// <summary>
        /// Создает view-модель страницы готовых отчетов
        /// </summary>
        public DlpReportsListViewModel CreateDlpReportsListViewModel()
        {
            // Ready reports are sorted by CreationDate descending, so the newest report comes
            // first. The property name is taken from a lambda, so renaming CreationDate keeps the
            // sort in step. The four settings dialog presenter builders are passed as method
            // groups, and the four report creators are resolved from the service provider here,
            // once per list view model.
            return new DlpReportsListViewModel(
                ColumnDefinitionsFactory.CreateColumnDefinitions(DlpReportsColumnSettingsFactory.CreateDlpReadyReportsPermanentColumnSettings(_arguments.CommonServices.ResourceProvider)),
                new SortDescription(PropertyInfoExtractor<IReadyReportItemViewModel>.GetName(model => model.CreationDate), ListSortDirection.Descending),
                _arguments.CommonUiServices.ReportPresenter,
                CreateReportDataProvider(),
                CreateReportsDeleter(_arguments.ServiceProvider.GetService<IDlpReadyReportDeleter>()),
                CreateReportFileSaver(),
                CreateReadyReportViewModel,
                _arguments.ReportsRefreshedEventsQueue,
                CreateDetailedIncidentsReportSettingsDialogPresenter,
                CreateUsersStatisticsReportSettingsDialogPresenter,
                CreateDlpKpiReportSettingsDialogPresenter,
                CreatePoliciesStatisticsReportSettingsDialogPresenter,
                _arguments.ServiceProvider.GetService<IDlpIncidentsDetailedReportCreator>(),
                _arguments.ServiceProvider.GetService<IDlpUsersStatisticsReportCreator>(),
                _arguments.ServiceProvider.GetService<IDlpKpiReportCreator>(),
                _arguments.ServiceProvider.GetService<IDlpPoliciesStatisticsReportCreator>(),
                _arguments.CommonServices.CurrentTimeProvider,
                _arguments.XmlSubsetSerializerProvider,
                _arguments.CommonServices.ResourceProvider);
        }

        /// <summary>
        /// Passed to the ready reports list as a delegate, so the list makes one wrapper per report
        /// it shows, each sharing the common services.
        /// </summary>
        private DlpReadyReportViewModel CreateReadyReportViewModel(IDlpReadyReport report)
        {
            return new DlpReadyReportViewModel(report, _arguments.CommonServices);
        }

        /// <summary>
        /// Policies statistics dialog: the settings view model starts from a bare settings object,
        /// uses the categories-only filter and keeps the report period on through the default
        /// parameter. It gets an EmptyQueue of its own instead of a queue from the arguments.
        /// </summary>
        private IReadyReportSettingsDialogPresenter<DlpIncidentsBasedReportSettingsViewModel> CreatePoliciesStatisticsReportSettingsDialogPresenter()
        {
            return CreateReportSettingsPresenter(
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_PoliciesStatisticsReportSettings(_arguments.CommonServices.ResourceProvider),
                () => CreatePoliciesStatisticsReportSettingsViewModel(CreateDefaultPoliciesStatisticsReportSettings()),
                new DlpPoliciesStatisticsReportSettingsViewFactory(),
                new EmptyQueue<EditingViewModel<DlpIncidentsBasedReportSettingsViewModel>>());
        }

        /// <summary>
        /// KPI dialog: starts from common DLP report settings rather than incidents-based ones and
        /// passes isReportPeriodNeeded explicitly as true. Like the policies dialog, it gets an
        /// EmptyQueue instead of a shared queue.
        /// </summary>
        private IReadyReportSettingsDialogPresenter<DlpKpiReportSettingsViewModel> CreateDlpKpiReportSettingsDialogPresenter()
        {
            return CreateReportSettingsPresenter(
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_KpiReportSettings(_arguments.CommonServices.ResourceProvider),
                () => CreateDlpKpiReportSettingsViewModel(DlpReportSettingsFactory.CreateCommonDlpReportSettings(_arguments.CommonUiServices.ObjectCreator), isReportPeriodNeeded: true),
                new DlpKpiReportViewFactory(),
                new EmptyQueue<EditingViewModel<DlpKpiReportSettingsViewModel>>());
        }

        /// <summary>
        /// Users statistics dialog: default settings sort by incident count, and the AD objects
        /// editor starts from an empty DlpObjectsList. It shares
        /// IncidentBasedReportExtendedSettingsShownEventsQueue with the detailed incidents dialog.
        /// </summary>
        private IReadyReportSettingsDialogPresenter<DlpIncidentsBasedReportExtendedSettingsViewModel> CreateUsersStatisticsReportSettingsDialogPresenter()
        {
            return CreateReportSettingsPresenter(
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_UsersStatisticsReportSettings(_arguments.CommonServices.ResourceProvider),
                () => CreateDlpUsersStatisticsReportSettingsViewModel(CreateDefaultUsersStatisticsReportSettings(), new DlpObjectsList()),
                new DlpReportSettingsViewFactory(),
                _arguments.IncidentBasedReportExtendedSettingsShownEventsQueue);
        }

        /// <summary>
        /// Detailed incidents dialog: same shape as the users statistics one, but its defaults sort
        /// by detection time and its settings view model uses the categories and policies filter.
        /// </summary>
        private IReadyReportSettingsDialogPresenter<DlpIncidentsBasedReportExtendedSettingsViewModel> CreateDetailedIncidentsReportSettingsDialogPresenter()
        {
            return CreateReportSettingsPresenter(
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_DetailedIncidentReportSettings(_arguments.CommonServices.ResourceProvider),
                () => CreateDlpIncidentsDetailedReportSettingsViewModel(CreateDefaultDetailedIncidentsReportSettings(), new DlpObjectsList()),
                new DlpReportSettingsViewFactory(),
                _arguments.IncidentBasedReportExtendedSettingsShownEventsQueue);
        }

        /// <summary>
        /// Builds the KPI task settings manager and links it both ways to the container's
        /// SystemKpiTaskList.
        /// </summary>
        private ITaskSettingsManager<IDlpKpiReportGenerationTaskSettingsSubset> CreateKpiReportTaskSettingsManager(ITaskSettingsInitializer<IDlpKpiReportGenerationTaskSettings> settingsInitializer)
        {
            // Uses the KPI-specific view model factory, KPI manager arguments and the KPI
            // shown-events queue. CreateNotificationSettingsViewModel is handed over as a delegate
            // so the factory can build one per edited task.
            var settingsManager = new TaskSettingsManager<IDlpKpiReportGenerationTaskSettingsSubset, IDlpKpiReportGenerationTaskSettings, DlpKpiReportTaskSettingsViewModel>(
                settingsInitializer,
                new DlpKpiReportViewModelFactory(_arguments.CommonServices.ResourceProvider, CreateNotificationSettingsViewModel),
                _arguments.KpiReportTaskSettingsManagerArguments,
                _arguments.KpiReportTaskSettingsShownEventsQueue);

            // Outbound direction: after the manager changes its tasks, the container's KPI list is
            // replaced with the manager's current TasksSettings.
            settingsManager.SettingsUpdated += delegate
                                               {
                    _arguments.TaskListContainer.SystemKpiTaskList = settingsManager.TasksSettings;
                };
            // Inbound direction: when the container raises SettingsUpdated, the manager is reset
            // from the container's KPI list, so both sides show the same tasks.
            _arguments.TaskListContainer.SettingsUpdated += delegate
                                               {
                    settingsManager.TasksSettings = _arguments.TaskListContainer.SystemKpiTaskList;
                };

            return settingsManager;
        }

        /// <summary>
        /// Shared builder for the detailed incidents and users statistics task managers. The
        /// delegate takes settings plus an AD objects list, and the help topic IDs name the three
        /// task dialog tabs. Both managers built here and the policies statistics manager all read
        /// and write the container's IncidentsBasedTaskList.
        /// </summary>
        private ITaskSettingsManager CreateIncidentsBasedReportTaskSettingsManager(
            ITaskSettingsInitializer<IDlpIncidentsBasedReportGenerationTaskSettings> settingsInitializer,
            Func<IDlpIncidentsBasedReportSettings, IDlpObjectsList, DlpIncidentsBasedReportExtendedSettingsViewModel> createDlpReportSettingsViewModel,
            string commonTabHelpTopicId,
            string additionalTabHelpTopicId,
            string scheduleTabHelpTopicId)
        {
            // The lambda adapts the two-parameter creator to the one-parameter factory. It fills a
            // new DlpObjectsList from the settings' SelectedUsersAndGroups via ToList, so the AD
            // editor works on a new list holding the same items. For example, settings with two
            // selected groups open with those two entries listed.
            var settingsManager = new TaskSettingsManager<IDlpIncidentsBasedReportGenerationTaskSettingsSubset, IDlpIncidentsBasedReportGenerationTaskSettings, DlpIncidentsBasedReportTaskExtendedSettingsViewModel>(
                settingsInitializer,
                
                new DlpIncidentsBasedReportViewModelFactory(
                    createReportSettingsViewModel: (commonReportSettings) => createDlpReportSettingsViewModel(commonReportSettings, new DlpObjectsList
                                                                                                                                    {
                                                                                                                                        List = commonReportSettings.SelectedUsersAndGroups.ToList()
                                                                                                                                    }),
                    resourceProvider: _arguments.CommonServices.ResourceProvider,
                    commonTabHelpTopicId: commonTabHelpTopicId,
                    additionalTabHelpTopicId: additionalTabHelpTopicId,
                    scheduleTabHelpTopicId: scheduleTabHelpTopicId),
                
                _arguments.IncidentsBasedReportTaskSettingsManagerArguments,
                _arguments.IncidentBasedReportTaskExtendedSettingsShownEventsQueue);

            // All three incidents-based managers assign the same IncidentsBasedTaskList property,
            // so whichever raises SettingsUpdated last decides what the container holds.
            settingsManager.SettingsUpdated += delegate
                                               {
                    _arguments.TaskListContainer.IncidentsBasedTaskList = settingsManager.TasksSettings;
                };
            // A single container SettingsUpdated reaches every manager subscribed here, so all of
            // them are reset from the same IncidentsBasedTaskList.
            _arguments.TaskListContainer.SettingsUpdated += delegate
                                               {
                    settingsManager.TasksSettings = _arguments.TaskListContainer.IncidentsBasedTaskList;
                };

            return settingsManager;
        }

        /// <summary>
        /// Builds the policies statistics task manager. It has no AD objects list, and it uses its
        /// own manager arguments and the IncidentsBasedReportTaskSettingsShownEventsQueue.
        /// </summary>
        private ITaskSettingsManager CreatePoliciesStatisticsReportTaskSettingsManager(ITaskSettingsInitializer<IDlpIncidentsBasedReportGenerationTaskSettings> settingsInitializer)
        {
            // The lambda turns the report period off for task editing and yields the non-extended
            // settings view model, which has no sorting or status sub-dialogs.
            var settingsManager = new TaskSettingsManager<IDlpIncidentsBasedReportGenerationTaskSettingsSubset, IDlpIncidentsBasedReportGenerationTaskSettings, DlpIncidentsBasedReportTaskSettingsViewModel>(
                settingsInitializer,
                
                new DlpPoliciesStatisticsReportViewModelFactory(
                    createReportSettingsViewModel: (reportSettings) => CreatePoliciesStatisticsReportSettingsViewModel(reportSettings, isReportPeriodNeeded: false),
                    resourceProvider: _arguments.CommonServices.ResourceProvider),
                
                _arguments.PoliciesStatisticsReportTaskSettingsManagerArguments,
                _arguments.IncidentsBasedReportTaskSettingsShownEventsQueue);

            // Writes into the same IncidentsBasedTaskList as the detailed incidents and users
            // statistics managers.
            settingsManager.SettingsUpdated += delegate
                                               {
                    _arguments.TaskListContainer.IncidentsBasedTaskList = settingsManager.TasksSettings;
                };
            // Reset from the shared IncidentsBasedTaskList whenever the container raises
            // SettingsUpdated.
            _arguments.TaskListContainer.SettingsUpdated += delegate
                                               {
                    settingsManager.TasksSettings = _arguments.TaskListContainer.IncidentsBasedTaskList;
                };

            return settingsManager;
        }

        /// <summary>
        /// Task editor variant of the detailed incidents settings: the same view model with the
        /// report period turned off, matching the task creator's delegate signature.
        /// </summary>
        private DlpIncidentsBasedReportExtendedSettingsViewModel CreateDlpIncidentsDetailedReportTaskSettingsViewModel(IDlpIncidentsBasedReportSettings reportSettings, IDlpObjectsList dlpAdObjects)
        {
            return CreateDlpIncidentsDetailedReportSettingsViewModel(reportSettings, dlpAdObjects, isReportPeriodNeeded: false);
        }

        /// <summary>
        /// Detailed incidents settings use the combined categories and policies filter and the full
        /// property list from the arguments, copied into an array. The status and sorted-properties
        /// sub-dialogs each get their own presenter, where OK is not the default button. The report
        /// period is on unless a caller passes false.
        /// </summary>
        private DlpIncidentsBasedReportExtendedSettingsViewModel CreateDlpIncidentsDetailedReportSettingsViewModel(IDlpIncidentsBasedReportSettings reportSettings, IDlpObjectsList dlpAdObjects, bool isReportPeriodNeeded = true)
        {
            return new DlpIncidentsBasedReportExtendedSettingsViewModel(
                arguments: new DlpIncidentsBasedReportExtendedSettingsViewModelArguments(
                    reportSettings,
                    CreateReportPeriodViewModel(isReportPeriodNeeded),
                    CreateCategoriesAndPoliciesFilterViewModel(reportSettings.CategoriesAndPoliciesFilter),
                    CreateNotificationSettingsViewModel,
                    CreateDlpReportAdObjectsEditableListViewModel(dlpAdObjects),
                    _arguments.CommonServices.ResourceProvider,
                    CreateSettingsDialogPresenter(new DlpIncidentStatusViewFactory()),
                    CreateSettingsDialogPresenter(new DlpIncidentSortedPropertiesViewFactory()),
                    _arguments.GetAllProperties().ToArray(),
                    _arguments.CommonUiServices.ObjectCreator,
                    _arguments.IsIncludingUsersAbsentInAdEnabled,
                    EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_IncidentSortedProperties(_arguments.CommonServices.ResourceProvider),
                    sortedPropertiesHelpTopicId: "DlpIncidentDetailedReport_SortingWindow"),
                commonTabHelpTopicId : "DlpIncidentDetailedReport_CommonTab",
                additionalTabHelpTopicId : "DlpIncidentDetailedReport_AdditionalTab");
        }

        /// <summary>
        /// Task editor variant of the users statistics settings, with the report period turned off.
        /// </summary>
        private DlpIncidentsBasedReportExtendedSettingsViewModel CreateDlpUsersStatisticsReportTaskSettingsViewModel(IDlpIncidentsBasedReportSettings reportSettings, IDlpObjectsList dlpAdObjects)
        {
            return CreateDlpUsersStatisticsReportSettingsViewModel(reportSettings, dlpAdObjects, isReportPeriodNeeded: false);
        }

        /// <summary>
        /// Policies statistics settings carry only period, categories-only filter and
        /// notifications. There is no AD objects list and there are no sub-dialogs. The period is
        /// on unless a caller passes false, as the task manager does.
        /// </summary>
        private DlpIncidentsBasedReportSettingsViewModel CreatePoliciesStatisticsReportSettingsViewModel(IDlpIncidentsBasedReportSettings reportSettings, bool isReportPeriodNeeded = true)
        {
            return new DlpIncidentsBasedReportSettingsViewModel(new DlpIncidentsBasedReportSettingsViewModelArguments(
                reportSettings,
                CreateReportPeriodViewModel(isReportPeriodNeeded),
                CreateCategoriesFilterViewModel(reportSettings.CategoriesAndPoliciesFilter),
                CreateNotificationSettingsViewModel));
        }

        /// <summary>
        /// Differs from the detailed incidents builder in three ways: a categories-only filter,
        /// sortable properties taken from ByUserReportSortedPropertiesProvider, and help topics for
        /// the users statistics report.
        /// </summary>
        private DlpIncidentsBasedReportExtendedSettingsViewModel CreateDlpUsersStatisticsReportSettingsViewModel(IDlpIncidentsBasedReportSettings reportSettings, IDlpObjectsList dlpAdObjects, bool isReportPeriodNeeded = true)
        {
            return new DlpIncidentsBasedReportExtendedSettingsViewModel(
                arguments: new DlpIncidentsBasedReportExtendedSettingsViewModelArguments(
                    reportSettings,
                    CreateReportPeriodViewModel(isReportPeriodNeeded),
                    CreateCategoriesFilterViewModel(reportSettings.CategoriesAndPoliciesFilter),
                    CreateNotificationSettingsViewModel,
                    CreateDlpReportAdObjectsEditableListViewModel(dlpAdObjects),
                    _arguments.CommonServices.ResourceProvider,
                    CreateSettingsDialogPresenter(new DlpIncidentStatusViewFactory()),
                    CreateSettingsDialogPresenter(new DlpIncidentSortedPropertiesViewFactory()),
                    ByUserReportSortedPropertiesProvider.GetAllProperties(CreateSortedPropertyFactory()),
                    _arguments.CommonUiServices.ObjectCreator,
                    _arguments.IsIncludingUsersAbsentInAdEnabled,
                    EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_UserSortedProperties(_arguments.CommonServices.ResourceProvider),
                    sortedPropertiesHelpTopicId: "DlpUsersStatisticsReport_SortingWindow"),
                commonTabHelpTopicId: "DlpReport_UsersStatisticsCommonTab",
                additionalTabHelpTopicId: "DlpReport_UsersStatisticsAdditionalTab");
        }

        /// <summary>
        /// Categories-only filter: no policies list is passed, and the validator and captions speak
        /// of categories alone.
        /// </summary>
        private DlpCategoriesFilterViewModel CreateCategoriesFilterViewModel(IDlpCategoriesAndPoliciesFilter categoriesAndPoliciesFilter)
        {
            return new DlpCategoriesFilterViewModel(
                categoriesAndPoliciesFilter,
                CreateCategoriesFilterValidator(),
                _arguments.GetAllCategories(),
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_AllCategoriesIncludingRemoved(_arguments.CommonServices.ResourceProvider),
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_SelectedCategories(_arguments.CommonServices.ResourceProvider));
        }

        /// <summary>
        /// Combined filter: passes both all categories and all policies, with a validator and
        /// captions that mention policies too.
        /// </summary>
        private DlpCategoriesFilterViewModel CreateCategoriesAndPoliciesFilterViewModel(IDlpCategoriesAndPoliciesFilter categoriesAndPoliciesFilter)
        {
            return new DlpCategoriesFilterViewModel(
                categoriesAndPoliciesFilter,
                CreateCategoriesAndPoliciesFilterValidator(),
                _arguments.GetAllCategories(),
                _arguments.GetAllPolicies(),
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_AllPoliciesAndCategoriesIncludingRemoved(_arguments.CommonServices.ResourceProvider),
                EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpReports_SelectedPoliciesAndCategories(_arguments.CommonServices.ResourceProvider));
        }

        /// <summary>
        /// KPI settings have no filter or AD objects list, only a report period and notification
        /// settings built through the delegate.
        /// </summary>
        private DlpKpiReportSettingsViewModel CreateDlpKpiReportSettingsViewModel(ICommonDlpReportSettings reportSettings, bool isReportPeriodNeeded = true)
        {
            return new DlpKpiReportSettingsViewModel(
                reportSettings,
                CreateReportPeriodViewModel(isReportPeriodNeeded),
                CreateNotificationSettingsViewModel);
        }

        /// <summary>
        /// Each period view model gets a fresh validator. The flag is passed straight through: task
        /// editors pass false, while ready-report dialogs pass true.
        /// </summary>
        private DlpReportPeriodViewModel CreateReportPeriodViewModel(bool isReportPeriodNeeded)
        {
            return new DlpReportPeriodViewModel(CreateReportPeriodValidator(), isReportPeriodNeeded);
        }

        /// <summary>
        /// Used as a delegate by several settings view models and the KPI view model factory. Each
        /// call pairs the given settings with a new additional-recipients validator.
        /// </summary>
        private DlpReportsNotificationSettingsViewModel CreateNotificationSettingsViewModel(ICommonDlpReportSettings reportSettings)
        {
            return new DlpReportsNotificationSettingsViewModel(
                reportSettings,
                CreateNotificationRecipientsValidator());
        }

        /// <summary>
        /// Builds the editor for users and groups included in a report, backed by the given list.
        /// </summary>
        private DlpReportAdObjectsEditableListViewModel CreateDlpReportAdObjectsEditableListViewModel(IDlpObjectsList dlpAdObjects)
        {
            var editableAdObjectsViewModel = new DlpReportAdObjectsEditableListViewModel(
                _arguments.AdObjectsEditableListViewModelArguments,
                _arguments.XmlSerializerProvider,
                _arguments.CommonUiServices.AdObjectPicker);
            // Init runs before Model is assigned, so the model is set on an already initialized
            // view model.
            editableAdObjectsViewModel.Init();
            // The list is wrapped in an adapter with Enabled set to true, so edits made in the
            // editor go to the passed dlpAdObjects.
            editableAdObjectsViewModel.Model = new EntityListToEntityListSettingsAdapter<IDlpAdObject>(dlpAdObjects)
                                               {
                Enabled = true
            };

            return editableAdObjectsViewModel;
        }

        /// <summary>
        /// Resolves the data provider from the service provider on every call. Both the ready
        /// reports list and the file saver call this.
        /// </summary>
        private IReportDataProvider CreateReportDataProvider()
        {
            return _arguments.ServiceProvider.GetService<IReportDataProvider>();
        }

        /// <summary>
        /// Combines the deletion service with confirmation, user notification and tracked async
        /// execution. ReloadSubsets from the arguments is passed on with them.
        /// </summary>
        private ReportsDeleter CreateReportsDeleter(IReportDeleter reportDeleterService)
        {
            return new ReportsDeleter(
                reportDeleterService,
                _arguments.CommonUiServices.UserNotifier,
                _arguments.CommonUiServices.TrackableAsyncOperationPerformer,
                _arguments.CommonUiServices.ConfirmationRequester,
                _arguments.CommonServices.ResourceProvider,
                _arguments.ReloadSubsets);
        }

        /// <summary>
        /// Saved reports are written as .html files with Constants.HtmlReportEncoding, and the save
        /// dialog uses a localized filter message.
        /// </summary>
        private ReportFileSaver CreateReportFileSaver()
        {
            return new ReportFileSaver(new ReportFileSaverParameters(
                _arguments.CommonUiServices.TrackableAsyncOperationPerformer,
                _arguments.CommonServices.ResourceProvider,
                CreateReportDataProvider(),
                _arguments.CommonUiServices.SaveFilePathRequester,
                _arguments.CommonUiServices.UserFolderRequester,
                _arguments.CommonUiServices.UserNotifier,
                _arguments.CommonServices.CurrentTimeProvider,
                _arguments.CommonServices.FormatProvider,
                EnterpriseResourcesStringsResourceProviderHelper.GetString_Reports_FileDialogReportFilterMessage(_arguments.CommonServices.ResourceProvider),
                ".html",
                Constants.HtmlReportEncoding));
        }

        /// <summary>
        /// The settings view model is created eagerly, once, when the presenter is built, so one
        /// presenter keeps one view model. Each report type gives its own dialog title.
        /// </summary>
        private IReadyReportSettingsDialogPresenter<TReportSettingsViewModel> CreateReportSettingsPresenter<TReportSettingsViewModel>(
            string editingDialogCaption,
            Func<TReportSettingsViewModel> createReportSettingsViewModel,
            IViewFactory reportViewFactory,
            IBlockingQueue<EditingViewModel<TReportSettingsViewModel>> reportEditStartedEvents) where TReportSettingsViewModel : ViewModelBase
        {
            // createReportSettingsViewModel is invoked here, while the presenter is being
            // constructed. Only this settings dialog gets OK as the default button. ReloadSubsets
            // and the edit-started queue are passed on unchanged.
            return new ReadyReportSettingsDialogPresenter<TReportSettingsViewModel>(
                editingDialogCaption,
                CreateSettingsDialogPresenter(reportViewFactory, isOkDefaultButton : true),
                _arguments.CommonUiServices.TrackableAsyncOperationPerformer,
                _arguments.CommonServices.ResourceProvider,
                _arguments.CommonUiServices.UserNotifier,
                createReportSettingsViewModel(),
                reportEditStartedEvents,
                _arguments.CommonUiServices.ReportPresenter,
                _arguments.CommonServices.CurrentTimeProvider,
                _arguments.ReloadSubsets);
        }

        /// <summary>
        /// Each call builds a new presenter with its own DataEditDialogPresenter and
        /// EditingDialogFactory. OK is the default button only when the caller asks, which the
        /// ready-report dialogs do and the nested sub-dialogs do not.
        /// </summary>
        private ISettingsDialogPresenter CreateSettingsDialogPresenter(IViewFactory viewFactory, bool isOkDefaultButton = false)
        {
            // The help executer and dialog presenter are passed both to the settings presenter and
            // to its nested edit dialog presenter.
            return new SettingsDialogPresenter(
                _arguments.CommonUiServices.TrackableAsyncOperationPerformer,
                _arguments.CommonServices.ResourceProvider,
                _arguments.CommonUiServices.HelpExecuter,
                viewFactory,
                _arguments.CommonUiServices.DialogPresenter,
                new DataEditDialogPresenter(
                    _arguments.CommonUiServices.HelpExecuter,
                    _arguments.CommonUiServices.DialogPresenter,
                    new EditingDialogFactory(),
                    isOkDefaultButton));
        }

        /// <summary>
        /// Default detailed incidents settings sort by DetectionTimeUtc, shown under a localized
        /// incident date/time caption.
        /// </summary>
        private IDlpIncidentsBasedReportSettings CreateDefaultDetailedIncidentsReportSettings()
        {
            return DlpReportSettingsFactory.CreateDlpIncidentsBasedReportSettings(
                _arguments.CommonUiServices.ObjectCreator,
                CreateSortedPropertyFactory().Create<DlpIncidentBase, DateTime>(
                    incident => incident.DetectionTimeUtc,
                    EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidentDetailedReport_IncidentDateTime(_arguments.CommonServices.ResourceProvider)));
        }

        /// <summary>
        /// Default users statistics settings sort by the IncidentsCount property from
        /// ByUserReportSortedPropertiesProvider.
        /// </summary>
        private IDlpIncidentsBasedReportSettings CreateDefaultUsersStatisticsReportSettings()
        {
            return DlpReportSettingsFactory.CreateDlpIncidentsBasedReportSettings(
                _arguments.CommonUiServices.ObjectCreator,
                ByUserReportSortedPropertiesProvider.Create(DlpByUsersReportSortedProperties.IncidentsCount, CreateSortedPropertyFactory()));
        }

        /// <summary>
        /// Default policies statistics settings are a bare object from ObjectCreator; unlike the
        /// other defaults, no sorted property is supplied.
        /// </summary>
        private IDlpIncidentsBasedReportSettings CreateDefaultPoliciesStatisticsReportSettings()
        {
            return _arguments.CommonUiServices.ObjectCreator.CreateObject<IDlpIncidentsBasedReportSettings>();
        }

        /// <summary>
        /// A new factory per call, combining the object creator with localized captions for
        /// sortable properties.
        /// </summary>
        private SortedPropertyFactory CreateSortedPropertyFactory()
        {
            return new SortedPropertyFactory(_arguments.CommonUiServices.ObjectCreator, _arguments.CommonServices.ResourceProvider);
        }

        /// <summary>
        /// Same validator type as the combined filter uses; only the error message differs, asking
        /// for categories alone.
        /// </summary>
        private DlpCategoriesAndPoliciesFilterValidator CreateCategoriesFilterValidator()
        {
            return new DlpCategoriesAndPoliciesFilterValidator(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategoriesAndPolicies_SelectCategoriesErrorMessage(_arguments.CommonServices.ResourceProvider));
        }

        /// <summary>
        /// Error message asks for categories and policies, matching the combined filter.
        /// </summary>
        private DlpCategoriesAndPoliciesFilterValidator CreateCategoriesAndPoliciesFilterValidator()
        {
            return new DlpCategoriesAndPoliciesFilterValidator(EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpCategoriesAndPolicies_SelectCategoriesAndPoliciesErrorMessage(_arguments.CommonServices.ResourceProvider));
        }

        /// <summary>
        /// A fresh period validator for each period view model.
        /// </summary>
        private ReportPeriodValidator CreateReportPeriodValidator()
        {
            return new ReportPeriodValidator(_arguments.CommonServices.ResourceProvider);
        }

        /// <summary>
        /// A fresh validator for the additional e-mail recipients of each notification settings
        /// view model.
        /// </summary>
        private AdditionalEmailRecipientsValidator CreateNotificationRecipientsValidator()
        {
            return new AdditionalEmailRecipientsValidator(_arguments.CommonServices.ResourceProvider);
        }
    }
}
