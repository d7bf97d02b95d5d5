/*
 * Backs the DLP report task list: it merges incidents-based and KPI report task settings into one
 * list of row view models, and exposes commands to add, edit, delete and launch tasks. Four task
 * settings managers, one per report type, each supply an add command. Whenever any of them raises
 * SettingsUpdated, the whole list is rebuilt from the two settings accessors. Edit and delete find
 * their manager from the selected row's report type when they run, while launch goes to the manual
 * launcher whatever the type. The constructor must assign every field before its final
 * RefreshTasksList call, which reads the accessors and creates row view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.Presentation.AttachedBehaviour;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel.IncidentsBased;
using Enterprise.Ui.Mmc.Presentation.Model;
using Enterprise.Ui.Mmc.Presentation.TaskManaging;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Enterprise.Statistics.Reports;
using Enterprise.Configuration.Subsets.Scheduling;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel
{
	public class DlpReportGenerationTaskListViewModel
		: IdentifiableViewModelItemCollection<DlpReportGenerationTaskViewModel, DlpReportGenerationTaskModel>
	{
		private readonly ICommand addIncidentsDetailedReportGenerationTaskCommand;
		private readonly ICommand addReportByUsersGenerationTaskCommand;
		private ICommand addSystemKpiReportGenerationTaskCommand;
		private ICommand addPoliciesStatisticsReportGenerationTaskCommand;
		private readonly ICommand editTaskCommand;
		private readonly ICommand deleteTaskCommand;
		private readonly ICommand launchTaskCommand;
		/// <summary>
		/// One manager per report type: each serves the add command for its type, is picked by
		/// SettingsManager to edit and delete existing tasks of that type, and triggers a list
		/// rebuild through SettingsUpdated.
		/// </summary>
		private readonly ITaskSettingsManager _detailedIncidentsReportTaskSettingsManager;
		private readonly ITaskSettingsManager _userStatisticsReportTaskSettingsManager;
		private readonly ITaskSettingsManager _systemKpiReportTaskSettingsManager;
		private readonly ITaskSettingsManager _policiesStatisticsReportTaskSettingsManager;
		private readonly CommonServices _localCommonServices;
		/// <summary>
		/// These accessors are invoked on each refresh rather than read once, so every rebuild uses
		/// whatever subset they return at that moment.
		/// </summary>
		private readonly Func<IDlpIncidentsBasedReportGenerationTaskSettingsSubset> _getIncidentsBasedReportSettingsList;
		private readonly Func<IDlpKpiReportGenerationTaskSettingsSubset> _getKpiReportSettingsList;
		private readonly ITimeZoneInfoSubsetManager _timeZoneManager;

		public DlpReportGenerationTaskListViewModel(
			ColumnDefinition[] columnDefinitions,
			ITaskSettingsManager detailedIncidentsReportTaskSettingsManager,
			ITaskSettingsManager userStatisticsReportTaskSettingsManager,
			ITaskSettingsManager systemKpiReportTaskSettingsManager,
			ITaskSettingsManager policiesStatisticsReportTaskSettingsManager,
			CommonServices localCommonServices,
			ITimeZoneInfoSubsetManager timeZoneManager,
			ReportGenerationTaskManualLauncher reportGenerationTaskManualLauncher,
			Func<IDlpIncidentsBasedReportGenerationTaskSettingsSubset> getIncidentsBasedReportSettingsList,
			Func<IDlpKpiReportGenerationTaskSettingsSubset> getKpiReportSettingsList)
			: base(columnDefinitions)
		{
			_detailedIncidentsReportTaskSettingsManager = detailedIncidentsReportTaskSettingsManager;
			_userStatisticsReportTaskSettingsManager = userStatisticsReportTaskSettingsManager;
			_systemKpiReportTaskSettingsManager = systemKpiReportTaskSettingsManager;
			_policiesStatisticsReportTaskSettingsManager = policiesStatisticsReportTaskSettingsManager;
			_localCommonServices = localCommonServices;
			_getIncidentsBasedReportSettingsList = getIncidentsBasedReportSettingsList;
			_getKpiReportSettingsList = getKpiReportSettingsList;
			_timeZoneManager = timeZoneManager;

			addIncidentsDetailedReportGenerationTaskCommand =
				new CommandSkeleton(_detailedIncidentsReportTaskSettingsManager.AskToAddNewTask);
			addReportByUsersGenerationTaskCommand =
				new CommandSkeleton(_userStatisticsReportTaskSettingsManager.AskToAddNewTask);
			AddSystemKpiReportGenerationTaskCommand =
				new CommandSkeleton(_systemKpiReportTaskSettingsManager.AskToAddNewTask);
			AddPoliciesStatisticsReportGenerationTaskCommand =
				new CommandSkeleton(_policiesStatisticsReportTaskSettingsManager.AskToAddNewTask);

			// The edit and delete lambdas read SettingsManager only when executed, so the manager
			// follows the row selected at that time, not at construction.
			editTaskCommand = CreateActiveOnSingleItemCommand(new Action<string>(taskId => SettingsManager.AskToEditTask(taskId)));
			deleteTaskCommand = CreateActiveOnSingleItemCommand(new Action<string>(taskId => SettingsManager.AskToRemoveTasks(taskId.Yield())));
			// Launch needs no per-type manager; the task id goes straight to the manual launcher.
			launchTaskCommand = CreateActiveOnSingleItemCommand(new Action<string>(reportGenerationTaskManualLauncher.ShowReportGeneratedByTask));

			// A change reported by any of the four managers rebuilds the full list, because both
			// settings accessors are re-read regardless of which type changed.
			_detailedIncidentsReportTaskSettingsManager.SettingsUpdated += Weak.Action(RefreshTasksList);
			_userStatisticsReportTaskSettingsManager.SettingsUpdated += Weak.Action(RefreshTasksList);
			_systemKpiReportTaskSettingsManager.SettingsUpdated += Weak.Action(RefreshTasksList);
			_policiesStatisticsReportTaskSettingsManager.SettingsUpdated += Weak.Action(RefreshTasksList);

			// Initial fill. It must stay after the assignments above, because it invokes both
			// accessors and CreateItemViewModel uses the shared services and the time zone
			// manager.
			RefreshTasksList();
		}

		public ICommand AddIncidentsDetailedReportGenerationTaskCommand
		{
			get
			{
				return addIncidentsDetailedReportGenerationTaskCommand;
			}
		}
		public ICommand AddReportByUsersGenerationTaskCommand
		{
			get
			{
				return addReportByUsersGenerationTaskCommand;
			}
		}
		public ICommand AddSystemKpiReportGenerationTaskCommand
		{
			get
			{
				return addSystemKpiReportGenerationTaskCommand;
			}
			private set
			{
				addSystemKpiReportGenerationTaskCommand = value;
			}
		}
		public ICommand AddPoliciesStatisticsReportGenerationTaskCommand
		{
			get
			{
				return addPoliciesStatisticsReportGenerationTaskCommand;
			}
			private set
			{
				addPoliciesStatisticsReportGenerationTaskCommand = value;
			}
		}
		public ICommand EditTaskCommand
		{
			get
			{
				return editTaskCommand;
			}
		}
		public ICommand DeleteTaskCommand
		{
			get
			{
				return deleteTaskCommand;
			}
		}
		public ICommand LaunchTaskCommand
		{
			get
			{
				return launchTaskCommand;
			}
		}

		/// <summary>
		/// Returns five commands: the two add commands for detailed-incidents and by-users reports,
		/// plus edit, delete and launch. The KPI and policies-statistics add commands are not in
		/// this array.
		/// </summary>
		protected override IEnumerable<ICommand> AllCommands
		{
			get
			{
				return new ICommand[]
				{
					AddIncidentsDetailedReportGenerationTaskCommand,
					AddReportByUsersGenerationTaskCommand,
					EditTaskCommand,
					DeleteTaskCommand,
					LaunchTaskCommand
				};
			}
		}

		/// <summary>
		/// Each row gets its own NextTimeCalculatorFactory, built on the current time provider of
		/// the local services, along with the shared services and the time zone manager.
		/// </summary>
		protected override DlpReportGenerationTaskViewModel CreateItemViewModel(DlpReportGenerationTaskModel itemModel)
		{
			return new DlpReportGenerationTaskViewModel(
				itemModel,
				new NextTimeCalculatorFactory(_localCommonServices.CurrentTimeProvider),
				_localCommonServices,
				_timeZoneManager
				);
		}

		private void RefreshTasksList()
		{
			// Incidents-based tasks come first, then KPI tasks, and each settings object is
			// wrapped in a new model. For example, 3 incidents-based and 2 KPI settings give a
			// 5-element array in that order, which RefreshItems receives in one call.
			RefreshItems(_getIncidentsBasedReportSettingsList.Invoke().Items.Select(taskSettings => new DlpReportGenerationTaskModel(taskSettings)).Concat(
				_getKpiReportSettingsList.Invoke().Items.Select(taskSettings => new DlpReportGenerationTaskModel(taskSettings))
				).ToArray());
		}

		/// <summary>
		/// Maps the selected row's report type to the manager that owns it, so edit and delete
		/// reach the same manager that created that kind of task.
		/// </summary>
		private ITaskSettingsManager SettingsManager
		{
			get
			{
				switch (SelectedItem.Model.TaskSettings.ReportType)
				{
					case DlpReportType.DetailedIncidentsReport:
						return _detailedIncidentsReportTaskSettingsManager;
					case DlpReportType.UsersStatisticsReport:
						return _userStatisticsReportTaskSettingsManager;
					case DlpReportType.KpiReport:
						return _systemKpiReportTaskSettingsManager;
					case DlpReportType.PoliciesStatisticsReport:
						return _policiesStatisticsReportTaskSettingsManager;
					// Any other report type value throws InvalidEnumValueException, so edit or
					// delete on such a row fails instead of going to an unrelated manager.
					default:
						throw new InvalidEnumValueException(SelectedItem.Model.TaskSettings.ReportType);
				}
			}
		}
	}
}
