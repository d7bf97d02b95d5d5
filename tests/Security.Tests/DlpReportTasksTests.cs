/*
 * Checks the defaults given to a new scheduled DLP report task, how the task list merges the
 * incidents-based and KPI task lists and routes its commands, and how each row's next start is
 * worked out. All helpers share a fixed clock, one SubsetTypeManager and one recording Manager per
 * report type. The two task lists are made in the constructor, and AddTask fills them before
 * CreateList or CreateFactory reads them. Tests therefore add their tasks first and build the list
 * afterwards, except where they check how an already built list reacts to a managers update.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Dlp;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.Presenters;
using Enterprise.Ui.Mmc.Presentation.Services;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Scheduling;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Presentation.TaskManaging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The scheduled DLP report tasks: a new task's defaults for each report type (as the report view models' factory
    /// makes them), the task list that shows both
    /// task lists and sends each command to the manager of the selected task's report type, and each task's next start.
    /// </summary>
    public sealed class DlpReportTasksTests
    {
        /// <summary>
        /// Wednesday, 11 March 2026, 12:00 UTC.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2026, 3, 11, 12, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Every subset in these tests comes from this one creator, which the Configuration class
        /// later casts back to SubsetTypeManager.
        /// </summary>
        private readonly IObjectCreator _objectCreator = new SubsetTypeManager();
        /// <summary>
        /// Pins the time at Now so next starts and save stamps are fixed; the time zone helpers and
        /// CommonServices read this same clock.
        /// </summary>
        private readonly FixedClock _clock = new FixedClock(Now);
        /// <summary>
        /// One recording Manager per DlpReportType value, so a test can check that a command
        /// reached exactly one of them.
        /// </summary>
        private readonly Dictionary<DlpReportType, Manager> _managers =
            Enum.GetValues(typeof(DlpReportType)).Cast<DlpReportType>().ToDictionary(type => type, type => new Manager());
        /// <summary>
        /// AddTask fills these lists, and CreateList and CreateFactory read them; each test gets
        /// its own instance and so its own lists.
        /// </summary>
        private readonly IDlpIncidentsBasedReportGenerationTaskSettingsSubset _incidentsBasedTasks;
        private readonly IDlpKpiReportGenerationTaskSettingsSubset _kpiTasks;

        /// <summary>
        /// Both lists start empty, which is why a list built from them shows only the tasks the
        /// test added.
        /// </summary>
        public DlpReportTasksTests()
        {
            _incidentsBasedTasks = _objectCreator.CreateObject<IDlpIncidentsBasedReportGenerationTaskSettingsSubset>();
            _kpiTasks = _objectCreator.CreateObject<IDlpKpiReportGenerationTaskSettingsSubset>();
        }

        [Theory]
        [InlineData(DlpReportType.DetailedIncidentsReport)]
        [InlineData(DlpReportType.UsersStatisticsReport)]
        [InlineData(DlpReportType.PoliciesStatisticsReport)]
        [InlineData(DlpReportType.KpiReport)]
        public void ANewTaskIsEnabledUnderItsReportTypeAndRunsWeeklyOnMonday(DlpReportType reportType)
        {
            // Two tasks are made so the test can check that each one gets a different id.
            IDlpReportGenerationTaskSettings first = NewTask(reportType);
            IDlpReportGenerationTaskSettings second = NewTask(reportType);

            Assert.Equal(reportType, first.ReportType);
            Assert.True(first.IsEnabled);
            Assert.Equal("text of Reports_NewTaskName", first.Name);
            Assert.NotEqual(first.Id, second.Id);
            // Parse throws unless the id is a Guid string, which serves as the assertion here.
            Guid.Parse(first.Id);
            IDlpReportGenerationTaskScheduleSettings schedule = first.ReportGenerationTaskScheduleSettings;
            Assert.Equal(ReportGenerationTaskScheduleType.Weekly, schedule.ScheduleType);
            // Besides Weekly on Monday, the other schedule parts get a period of 1 day and day 1
            // of the month.
            Assert.Equal(new[] { DayOfWeek.Monday }, schedule.WeeklySchedule.SpecifiedDaysOfWeek);
            Assert.Equal(1, schedule.PeriodOfDaysSchedule.PeriodOfDaysScheduleLength);
            Assert.Equal(1, schedule.MonthlySchedule.DayOfMonth);
        }

        [Fact]
        public void ATaskGetsItsOwnReportSettingsAndCannotBeCopied()
        {
            var made = new List<IDlpIncidentsBasedReportSettings>();
            // The factory records each settings object it makes, so the test can check that the
            // task holds the very object made and that only one was made.
            var initializer = new DlpIncidentsBasedReportTaskSettingsInitializer(new TestStrings(), () =>
            {
                made.Add(_objectCreator.CreateObject<IDlpIncidentsBasedReportSettings>());
                return made.Last();
            }, DlpReportType.DetailedIncidentsReport);
            var task = _objectCreator.CreateObject<IDlpIncidentsBasedReportGenerationTaskSettings>();

            initializer.InitializeNewTaskSettings(task);

            Assert.Same(made.Single(), task.DlpReportSettings);
            // Copying is refused by both initializer kinds, incidents-based and KPI.
            Assert.Throws<NotSupportedException>(() => initializer.InitializeCopyTaskSettings(task));
            Assert.Throws<NotSupportedException>(() => new DlpKpiReportTaskSettingsInitializer(new TestStrings(), _objectCreator)
                .InitializeCopyTaskSettings(_objectCreator.CreateObject<IDlpKpiReportGenerationTaskSettings>()));
        }

        [Theory]
        [InlineData(DlpReportType.DetailedIncidentsReport)]
        [InlineData(DlpReportType.UsersStatisticsReport)]
        [InlineData(DlpReportType.PoliciesStatisticsReport)]
        [InlineData(DlpReportType.KpiReport)]
        public void EditingAndDeletingGoToTheManagerOfTheSelectedTasksReportType(DlpReportType reportType)
        {
            // One task per report type, each named after its type, so every manager has a task
            // that a command could be sent to.
            foreach (DlpReportType type in _managers.Keys)
            {
                AddTask(type, type.ToString());
            }

            DlpReportGenerationTaskListViewModel list = CreateList();
            // Only the task whose report type is under test is selected.
            list.SelectItems(item => item.Model.TaskSettings.ReportType == reportType);
            list.EditTaskCommand.Execute(null);
            list.DeleteTaskCommand.Execute(null);

            // The Manager class never raises SettingsUpdated on a removal, so the list is not
            // reloaded and the selected row is still there to read the id from.
            string id = list.SelectedItem.Model.Id;
            Assert.Equal(new[] { "edit " + id, "remove " + id }, _managers[reportType].Calls);
            // No other manager may have recorded anything; this catches a list that hands a
            // command to the wrong manager.
            Assert.Empty(_managers.Where(manager => manager.Key != reportType).SelectMany(manager => manager.Value.Calls));
        }

        [Fact]
        public void TheListShowsTheIncidentsBasedTasksThenTheKpiTasksAndAddsTheNewOnesAfterAnyManagersUpdate()
        {
            // The KPI task is added first, yet the list shows the incidents-based task first.
            AddTask(DlpReportType.KpiReport, "kpi");
            AddTask(DlpReportType.DetailedIncidentsReport, "detailed");
            DlpReportGenerationTaskListViewModel list = CreateList();
            Assert.Equal(new[] { "detailed", "kpi" }, list.Items.Select(item => item.Name));

            AddTask(DlpReportType.PoliciesStatisticsReport, "policies");
            // The new policies task is an incidents-based one, yet an update raised on the KPI
            // manager is enough to make the list show it.
            _managers[DlpReportType.KpiReport].RaiseSettingsUpdated();

            // The rows shown are kept (with their selection) and a new task is added after them.
            Assert.Equal(new[] { "detailed", "kpi", "policies" }, list.Items.Select(item => item.Name));
            // The first row, "detailed", is enabled, so its enabled column shows the Common_Yes
            // text.
            Assert.Equal("text of Common_Yes", list.Items.First().FormattedIsEnabled);
        }

        /// <summary>
        /// Now is Wednesday 11 March 2026, 12:00, in the schedule's zone.
        /// </summary>
        [Theory]
        [InlineData(ReportGenerationTaskScheduleType.Weekly, "2026-03-12 09:30", "Weekly")]
        [InlineData(ReportGenerationTaskScheduleType.PeriodOfDaysScheduleSet, "2026-03-13 09:30", "PeriodOfDays")]
        [InlineData(ReportGenerationTaskScheduleType.Monthly, "2026-03-31 09:30", "Monthly")]
        public void ATasksNextStartComesFromTheScheduleInForce(ReportGenerationTaskScheduleType scheduleType, string nextStart, string shownType)
        {
            // With Now at Wednesday 12:00, weekly on Monday and Thursday gives Thursday 12 March
            // 09:30. Every 3 days gives 13 March 09:30, because the 10th has passed. Monthly on
            // day 31 gives 31 March 09:30.
            IDlpReportGenerationTaskSettings task = AddTask(DlpReportType.KpiReport, "task");
            IDlpReportGenerationTaskScheduleSettings schedule = task.ReportGenerationTaskScheduleSettings;
            schedule.ScheduleType = scheduleType;
            schedule.WeeklySchedule.SpecifiedDaysOfWeek = new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Thursday };
            schedule.PeriodOfDaysSchedule.PeriodOfDaysScheduleLength = 3;
            // The expected 13 March fits days 1, 4, 7, 10 and 13, counted from this modification
            // date.
            schedule.ModificationTime = new DateTime(2026, 3, 1, 18, 0, 0, DateTimeKind.Utc);
            schedule.MonthlySchedule.DayOfMonth = 31;
            // All three parts get the same 09:30 time, so only the schedule type decides the
            // result.
            foreach (IDayTimeDefinedSchedule daySchedule in new IDayTimeDefinedSchedule[] { schedule.WeeklySchedule, schedule.PeriodOfDaysSchedule, schedule.MonthlySchedule })
            {
                daySchedule.Hour = 9;
                daySchedule.Minute = 30;
            }

            // The list is built after the schedule is set, so the row reads the final settings.
            DlpReportGenerationTaskViewModel row = CreateList().Items.Single();

            Assert.Equal(DateTime.Parse(nextStart, CultureInfo.InvariantCulture), row.NextStartTimeForSorting);
            // The shown next start is the same time, formatted with the invariant culture's short
            // "g" pattern.
            Assert.Equal(DateTime.Parse(nextStart, CultureInfo.InvariantCulture).ToString("g", CultureInfo.InvariantCulture), row.NextStartTimeModel.ToString());
            // The text key is Reports_ScheduleType plus the shown name, e.g.
            // Reports_ScheduleTypePeriodOfDays for PeriodOfDaysScheduleSet.
            Assert.Equal("text of Reports_ScheduleType" + shownType, row.FormattedScheduleType);
        }

        [Fact]
        public void ADisabledTaskHasNoNextStartAndIsSortedLast()
        {
            AddTask(DlpReportType.DetailedIncidentsReport, "task").IsEnabled = false;

            DlpReportGenerationTaskViewModel row = CreateList().Items.Single();

            Assert.Equal(string.Empty, row.NextStartTimeModel.ToString());
            // DateTime.MaxValue as the sort key puts a disabled task after every real next start.
            Assert.Equal(DateTime.MaxValue, row.NextStartTimeForSorting);
            Assert.Equal("text of Common_No", row.FormattedIsEnabled);
        }

        [Fact]
        public void ASavedScheduleIsStampedWithTheSaveTimeAndTheConsolesTimeZone()
        {
            var schedule = _objectCreator.CreateObject<IDlpReportGenerationTaskScheduleSettings>();

            // The interceptor writes the clock's time and its local time zone onto the schedule
            // before it is saved.
            new DlpReportsTaskSettingsUpdatedInterceptor(_clock, TimeZones()).UpdateSubsetBeforeSave(schedule);

            Assert.Equal(Now, schedule.ModificationTime);
            // The comparison uses the serialized form because the schedule keeps the zone as a
            // serialized string.
            Assert.Equal(_clock.LocalTimeZoneInfo.ToSerializedString(), schedule.ScheduleTimeZone.SerializedTimeZoneInfo);
        }

        [Theory]
        [InlineData(0, DlpReportType.DetailedIncidentsReport, "DetectionTimeUtc", true)]
        [InlineData(1, DlpReportType.UsersStatisticsReport, "IncidentsCount", true)]
        [InlineData(2, DlpReportType.PoliciesStatisticsReport, null, false)]
        public void ANewTasksReportStartsFromItsReportTypesDefaults(int addCommand, DlpReportType reportType, string sortedBy, bool allStatuses)
        {
            // The dialog keeps the task that an add command loads, without saving it or adding it
            // to a list.
            var dialog = new TaskDialog();
            DlpReportGenerationTaskListViewModel list = CreateFactory(dialog).CreateDlpReportGenerationTasksListViewModel();

            // addCommand indexes this array: 0 is detailed incidents, 1 is by users and 2 is
            // policies statistics.
            new[] { list.AddIncidentsDetailedReportGenerationTaskCommand, list.AddReportByUsersGenerationTaskCommand,
                list.AddPoliciesStatisticsReportGenerationTaskCommand }[addCommand].Execute(null);

            var task = (IDlpIncidentsBasedReportGenerationTaskSettings)dialog.Data;
            Assert.Equal(reportType, task.ReportType);
            // Detailed reports start sorted by DetectionTimeUtc and users reports by
            // IncidentsCount; policies reports start with no sort property.
            Assert.Equal(sortedBy == null ? new string[0] : new[] { sortedBy }, task.DlpReportSettings.SortedProperties.Select(property => property.Name));
            // The first two report types start with every DlpIncidentStatus selected, the policies
            // report with none.
            Assert.Equal(allStatuses ? Enum.GetValues(typeof(DlpIncidentStatus)).Length : 0, task.DlpReportSettings.SelectedStatuses.Count);
        }

        /// <summary>
        /// Builds the real view models factory around one dialog, shared by all three task
        /// managers, so Data holds whatever task the last add command loaded. Arguments these tests
        /// do not use are passed as null or empty.
        /// </summary>
        private DlpReportViewModelsFactory CreateFactory(TaskDialog dialog)
        {
            // The container points at the same lists that AddTask fills.
            var container = new ReportGenerationTaskListContainer { IncidentsBasedTaskList = _incidentsBasedTasks, SystemKpiTaskList = _kpiTasks };
            return new DlpReportViewModelsFactory(new DlpReportViewModelsFactoryArguments(
                new UiServices(new CommonServices(new TestStrings(), CultureInfo.InvariantCulture, _clock), _objectCreator),
                new NoServices(), null, null, container,
                new AdObjectsEditableListViewModelArguments(null, null, null, new TestStrings(), null),
                TaskArguments<IDlpIncidentsBasedReportGenerationTaskSettings>(dialog),
                TaskArguments<IDlpKpiReportGenerationTaskSettings>(dialog),
                TaskArguments<IDlpIncidentsBasedReportGenerationTaskSettings>(dialog),
                () => { }, TimeZones(), () => new IDlpCategory[0], () => new IDlpPolicy[0], () => new ISortedProperty[0],
                null, null, null, null, null, false));
        }

        /// <summary>
        /// Task manager arguments with plain labels; the Configuration class creates subsets on
        /// load and ignores saves.
        /// </summary>
        private TaskSettingsManagerArguments<T> TaskArguments<T>(ISettingsDialogPresenter dialog) where T : class, ITaskName, IIdentifiable
        {
            return new TaskSettingsManagerArguments<T>(dialog, new Configuration(_objectCreator), "Task", "Unique", "Remove?", "Removing", null, null,
                new Configuration(_objectCreator), null, _objectCreator, null);
        }

        /// <summary>
        /// KPI tasks go through the KPI initializer, which gives them report settings; the other
        /// types go through the incidents-based one.
        /// </summary>
        private IDlpReportGenerationTaskSettings NewTask(DlpReportType reportType)
        {
            if (reportType == DlpReportType.KpiReport)
            {
                var kpiTask = _objectCreator.CreateObject<IDlpKpiReportGenerationTaskSettings>();
                new DlpKpiReportTaskSettingsInitializer(new TestStrings(), _objectCreator).InitializeNewTaskSettings(kpiTask);
                Assert.NotNull(kpiTask.DlpReportSettings);
                return kpiTask;
            }

            var task = _objectCreator.CreateObject<IDlpIncidentsBasedReportGenerationTaskSettings>();
            // The report-settings factory returns null, so the task gets no report settings from
            // it.
            new DlpIncidentsBasedReportTaskSettingsInitializer(new TestStrings(), () => null, reportType).InitializeNewTaskSettings(task);
            return task;
        }

        private IDlpReportGenerationTaskSettings AddTask(DlpReportType reportType, string name)
        {
            IDlpReportGenerationTaskSettings task = NewTask(reportType);
            task.Name = name;
            // Next starts are computed in this zone, the clock's local one, and the expected times
            // assume it.
            task.ReportGenerationTaskScheduleSettings.ScheduleTimeZone = TimeZones().GetTimeZoneSubset(_clock.LocalTimeZoneInfo);
            // The cast matches the list, because NewTask makes a KPI settings object only for
            // KpiReport.
            if (reportType == DlpReportType.KpiReport)
            {
                _kpiTasks.Items.Add((IDlpKpiReportGenerationTaskSettings)task);
            }
            else
            {
                _incidentsBasedTasks.Items.Add((IDlpIncidentsBasedReportGenerationTaskSettings)task);
            }

            return task;
        }

        private DlpReportGenerationTaskListViewModel CreateList()
        {
            // The managers go in a fixed order: detailed, users, KPI, policies. Swapping two would
            // send commands to the wrong manager, which the routing test would catch.
            return new DlpReportGenerationTaskListViewModel(
                new ColumnDefinition[0],
                _managers[DlpReportType.DetailedIncidentsReport],
                _managers[DlpReportType.UsersStatisticsReport],
                _managers[DlpReportType.KpiReport],
                _managers[DlpReportType.PoliciesStatisticsReport],
                new CommonServices(new TestStrings(), CultureInfo.InvariantCulture, _clock),
                TimeZones(),
                new ReportGenerationTaskManualLauncher(null, null, null, new TestStrings()),
                () => _incidentsBasedTasks,
                () => _kpiTasks);
        }

        /// <summary>
        /// A new manager on each call, all reading the same clock.
        /// </summary>
        private ITimeZoneInfoSubsetManager TimeZones()
        {
            return new TimeZoneInfoSubsetManager(_objectCreator, _clock);
        }

        /// <summary>
        /// Loads the task to edit as the dialog would; the settings view models stay unmade (their views are WPF's).
        /// </summary>
        private sealed class TaskDialog : ISettingsDialogPresenter
        {
            /// <summary>
            /// Holds the result of loadData from the last EditPersistedData call.
            /// </summary>
            public object Data { get; private set; }

            public void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, Action<TViewModel> processChanges,
                IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                // Only EditPersistedData is expected here; reaching this method fails the test.
                throw new NotSupportedException();
            }

            public void EditPersistedData<TModel, TViewModel>(string editDialogCaption, string loadDataMessage, Func<TModel> loadData,
                Action<TModel> saveData, Func<TModel, TViewModel> createViewModel, Func<TModel, ValidationResult> validate,
                Func<Action> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                // Only the load step runs: no view model is made and nothing is saved.
                Data = loadData();
            }
        }

        private sealed class NoServices : IProvider
        {
            /// <summary>
            /// Every service lookup returns null.
            /// </summary>
            public object GetService(Type serviceType) => null;
        }

        /// <summary>
        /// Load(Type) makes a fresh subset of the requested interface, while Load() and Save do
        /// nothing, so nothing persists between calls.
        /// </summary>
        private sealed class Configuration : IConfigurationManager, ILoader
        {
            private readonly IObjectCreator _objectCreator;

            public Configuration(IObjectCreator objectCreator)
            {
                _objectCreator = objectCreator;
            }

            /// <summary>
            /// The cast holds because every instance is built with the test's SubsetTypeManager.
            /// </summary>
            public object Load(Type subsetInterface) => ((SubsetTypeManager)_objectCreator).CreateObject(subsetInterface);

            public void Load()
            {
            }

            public void Save(object subset)
            {
            }
        }

        private sealed class UiServices : ICommonUiServices
        {
            public UiServices(CommonServices commonServices, IObjectCreator objectCreator)
            {
                CommonServices = commonServices;
                ObjectCreator = objectCreator;
            }

            /// <summary>
            /// Only these two services are supplied; every other one is null.
            /// </summary>
            public CommonServices CommonServices { get; }
            public IObjectCreator ObjectCreator { get; }
            public ITrackableAsyncOperationPerformer TrackableAsyncOperationPerformer => null;
            public IReportPresenter ReportPresenter => null;
            public IAdObjectPicker AdObjectPicker => null;
            public IUserNotifier UserNotifier => null;
            public IConfirmationRequester ConfirmationRequester => null;
            public IFilePathRequester SaveFilePathRequester => null;
            public IUserFolderRequester UserFolderRequester => null;
            public IHelpExecuter HelpExecuter => null;
            public IDialogPresenter DialogPresenter => null;
        }

        /// <summary>
        /// Records each request as text, such as "edit id", "copy id", "add" or "remove id1,id2",
        /// so tests can check what reached which manager.
        /// </summary>
        private sealed class Manager : ITaskSettingsManager
        {
            public List<string> Calls { get; } = new List<string>();

            /// <summary>
            /// The empty initial handler lets RaiseSettingsUpdated run even with no subscriber.
            /// </summary>
            public event Action SettingsUpdated = delegate { };

            public void RaiseSettingsUpdated() => SettingsUpdated();

            public void AskToEditTask(string taskId) => Calls.Add("edit " + taskId);

            public void AskToCopyTask(string taskId) => Calls.Add("copy " + taskId);

            public void AskToAddNewTask() => Calls.Add("add");

            /// <summary>
            /// The ids are joined by commas, so removing one task records "remove " followed by its
            /// id.
            /// </summary>
            public void AskToRemoveTasks(IEnumerable<string> taskIds) => Calls.Add("remove " + string.Join(",", taskIds));
        }
    }
}
