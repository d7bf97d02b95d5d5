/*
 * Turns a DLP system-state snapshot into a bindable list of issue view models and offers a command
 * for editing notification settings. Assigning DlpSystemState rebuilds Issues, and HasIssues and
 * HasErrors are recomputed from Issues on every read. ShowParameters gives the settings dialog
 * presenter callbacks that load and save two configuration subsets through the configuration
 * manager.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.Services;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
	public sealed class DlpSystemStateViewModel : ViewModelBase
	{
		/// <summary>
		/// Created once in the constructor and never reassigned; only its contents change, so a
		/// binding to Issues keeps the same collection instance.
		/// </summary>
		private readonly ObservableCollection<DlpAggregatedErrorViewModel> _issues;
		private ICommand _showParameters;
		private readonly IConfigurationManager _configurationManager;
		private readonly IResourceProvider _resourceProvider;
		private IDlpSystemStateSubset _dlpSystemState;

		public DlpSystemStateViewModel(ISettingsDialogPresenter settingsDialogPresenter, IConfigurationManager configurationManager, IResourceProvider resourceProvider)
		{
			_configurationManager = configurationManager;
			_resourceProvider = resourceProvider;

			// The dialog gets delegates rather than data: LoadNotificationSettings and
			// SaveNotificationSettings go in as method groups, every edited model passes
			// validation, and the last callback yields Actions.DoNothing.
			ShowParameters = new CommandSkeleton(() => settingsDialogPresenter.EditPersistedData(
				EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpNotifications_DialogHeader(resourceProvider),
				LoadNotificationSettings,
				SaveNotificationSettings,
				notificationSettings => new DlpNotificationsSettingsViewModel(notificationSettings),
				_ => ValidationResult.Valid,
				() => Actions.DoNothing));

			_issues = new ObservableCollection<DlpAggregatedErrorViewModel>();
		}

		public IDlpSystemStateSubset DlpSystemState
		{
			get
			{
				return _dlpSystemState;
			}

			set
			{
				// The value must not be null, because its Issues are read right away; each issue
				// is wrapped in a new view model that shares this instance's resource provider.
				_dlpSystemState = value;
				Issues.ReplaceContentWithRange(_dlpSystemState.Issues.Select(issue => new DlpAggregatedErrorViewModel(issue, _resourceProvider)));
				// Raised only after Issues has been refilled, so whatever reacts to it sees the
				// new issues.
				OnPropertiesChanged();
			}
		}

		public ObservableCollection<DlpAggregatedErrorViewModel> Issues
		{
			get
			{
				return _issues;
			}
		}

		public bool HasIssues
		{
			get
			{
				return Issues.Any();
			}
		}

		public bool HasErrors
		{
			get
			{
				// Any issue whose type maps to a severity above Warning counts as an error,
				// so an empty list gives false.
				return Issues.Any(issue => ErrorTypeToSeverityConverter.Convert(issue.ErrorType) != ErrorTypeSeverity.Warning);
			}
		}

		public ICommand ShowParameters
		{
			get
			{
				return _showParameters;
			}

			private set
			{
				_showParameters = value;
			}
		}

		private DlpNotificationSettingsModel LoadNotificationSettings()
		{
			return new DlpNotificationSettingsModel(
				_configurationManager.Load<IDlpCommonNotificationSettingsSubset>(),
				_configurationManager.Load<IDlpUpdateNotificationSettingsSubset>());
		}

		/// <summary>
		/// Writes the common subset first, then the update subset, matching the two loads that
		/// built the model.
		/// </summary>
		private void SaveNotificationSettings(DlpNotificationSettingsModel model)
		{
			_configurationManager.Save(model.CommonNotificationSettings);
			_configurationManager.Save(model.UpdateNotificationSettings);
		}

		private DlpAggregatedErrorViewModel ToViewModel(IDlpErroneousServersByErrorType issue)
		{
			return new DlpAggregatedErrorViewModel(issue, _resourceProvider);
		}
	}
}
