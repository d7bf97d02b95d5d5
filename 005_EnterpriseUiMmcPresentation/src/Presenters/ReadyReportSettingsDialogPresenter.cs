/*
 * Opens a report settings dialog and, once it is confirmed, builds the report in a tracked async
 * operation and presents it. ShowReport hands the dialog presenter the caption, the settings view
 * model held by this instance and the edit-started queue. It also supplies a callback that wraps
 * report generation in a cancelable operation. The operation's work returns a continuation that
 * either presents the report or shows a fault message.
 */
using System;
using System.ServiceModel;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Common.Threading;
using Enterprise.Statistics;
using Enterprise.Ui.Mmc.Common.Bootstrapping.Logging;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Presenters
{
	public class ReadyReportSettingsDialogPresenter<TViewModel> : IReadyReportSettingsDialogPresenter<TViewModel>
		where TViewModel : IValidable
	{
		[EventLogAspect]
		public ReadyReportSettingsDialogPresenter(
			string editingDialogCaption,
			ISettingsDialogPresenter dialogPresenter,
			ITrackableAsyncOperationPerformer asyncOperationPerformer,
			IResourceProvider resourceProvider,
			IUserNotifier userNotifier,
			TViewModel settingsViewModel,
			IBlockingQueue<EditingViewModel<TViewModel>> reportEditStartedEvents,
			IReportPresenter reportPresenter,
			ICurrentTimeProvider currentTimeProvider,
			Action reloadSubsets)
		{
			_editingDialogCaption = editingDialogCaption;
			_dialogPresenter = dialogPresenter;
			_asyncOperationPerformer = asyncOperationPerformer;
			_resourceProvider = resourceProvider;
			_settingsViewModel = settingsViewModel;
			_userNotifier = userNotifier;
			_reportEditStartedEvents = reportEditStartedEvents;
			_reportPresenter = reportPresenter;
			_currentTimeProvider = currentTimeProvider;
			_reloadSubsets = reloadSubsets;
		}

		[EventLogAspect]
		public void ShowReport(Func<TViewModel, Report> generateReport)
		{
			_dialogPresenter.EditData(
				_editingDialogCaption,
				_settingsViewModel,
				viewModel => _asyncOperationPerformer.Execute(new AsyncOperation(
					_resourceProvider.GetString_Reports_CreatingReport(),
					_ =>
					{
						// The work returns an Action instead of showing anything itself, so the
						// display step is left to whatever runs that returned delegate.
						try
						{
							var report = generateReport(viewModel);
							// Subsets are reloaded only after generateReport succeeds; if it
							// throws, this call is skipped.
							_reloadSubsets();
							// The current local time is read when the returned action runs, not
							// when the report was generated.
							return () => _reportPresenter.PresentReport(report, _currentTimeProvider.GetCurrentLocalTime());
						}
						catch (FaultException<HumanReadableException> exception)
						{
							return () => _userNotifier.ShowError(exception.Detail.Message);
						}
					})
					{
						// The operation is marked cancelable, unlike the one built by the task
						// launcher, which keeps the default mode.
						CancellationMode = OperationCancellationMode.Cancelable
					}),
				_reportEditStartedEvents);
		}

		private readonly string _editingDialogCaption;
		private readonly ISettingsDialogPresenter _dialogPresenter;
		private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
		private readonly IResourceProvider _resourceProvider;
		private readonly TViewModel _settingsViewModel;
		private readonly IUserNotifier _userNotifier;
		private readonly IBlockingQueue<EditingViewModel<TViewModel>> _reportEditStartedEvents;
		private readonly IReportPresenter _reportPresenter;
		private readonly ICurrentTimeProvider _currentTimeProvider;
		private readonly Action _reloadSubsets;
	}
}
