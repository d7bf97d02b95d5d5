/*
 * Builds the three-page DLP incident restore wizard in the same way as the backup wizard. One new
 * DlpIncidentsRestoreContext per call is shared by the parameters page, the progress page and the
 * restore command. The restore command needs no incident filter, because the context alone tells
 * the restorer the file and date range. The restorer is shared by the progress and summary pages,
 * so the summary can show the results of the run.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	using System;
	using Enterprise.Common.Localizing;
	using Enterprise.Common.Threading;
	using Enterprise.Common.Ui;
	using Enterprise.Ui.Mmc.InputServices;
	using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
	using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View;
	using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel;
	using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
	using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
	using Enterprise.Ui.Mmc.Presentation.ViewModel;
	using PostSharp.Patterns.Contracts;

	/// <summary>
	/// Nothing in this class uses TItem apart from the constraint.
	/// </summary>
	public sealed class DlpIncidentsRestoreWizardFactory<TItem> where TItem : IShapeShifter<TItem>
	{
		#region Readonly variables declarations.

		private readonly IConfirmationRequester _confirmationRequester;
		private readonly IFormatProvider _formatProvider;
		private readonly IHelpExecuter _helpExecuter;
		private readonly IIncidentsRestorer _incidentsRestorer;
		private readonly IResourceProvider _resourceProvider;
		/// <summary>
		/// Used as the open-file dialog for picking the backup file on the parameters page.
		/// </summary>
		private readonly IFilePathRequester _openFileDialog;
		private readonly IUiJobExecuter _uiJobExecuter;
		private readonly AsyncCommandExecuterFactory _asyncCommandExecuterFactory;
		private readonly IUserNotifier _userNotifier;

		#endregion

		#region Constructors declarations.

		public DlpIncidentsRestoreWizardFactory(
			[Required] IConfirmationRequester confirmationRequester,
			[Required] IHelpExecuter helpExecuter,
			[Required] IIncidentsRestorer incidentsRestorer,
			[Required] IResourceProvider resourceProvider,
			[Required] IFilePathRequester openFileDialog,
			[Required] IUserNotifier userNotifier,
			[Required] IFormatProvider formatProvider,
			[Required] IUiJobExecuter uiJobExecuter,
			[Required] AsyncCommandExecuterFactory asyncCommandExecuterFactory)
		{
			_confirmationRequester = confirmationRequester;
			_helpExecuter = helpExecuter;
			_incidentsRestorer = incidentsRestorer;
			_resourceProvider = resourceProvider;
			_openFileDialog = openFileDialog;
			_userNotifier = userNotifier;
			_formatProvider = formatProvider;
			_uiJobExecuter = uiJobExecuter;
			_asyncCommandExecuterFactory = asyncCommandExecuterFactory;
		}

		#endregion


		#region Methods and Static methods declarations.

		public NavigationWindowViewModel CreateWizard(IDialogCloser closer)
		{
			var context = new DlpIncidentsRestoreContext();
			// The command clears the cancel flag before each run, so a cancel from a previous
			// attempt does not carry over, then restores using the shared context.
			var restoreIncidents = _asyncCommandExecuterFactory.CreateAsyncCommandExecuter(
				() =>
				{
					context.CancelOperationRequested = false;
					_incidentsRestorer.Restore(context);
				});
			// This page writes the file path and date choices into the context that the command
			// reads.
			var parametersViewModel = new DlpIncidentsRestoreParametersViewModel(context, _openFileDialog, _resourceProvider);
			// Takes the command to start, the restorer whose state it reports, and the closer for
			// ending the dialog.
			var progressViewModel = new DlpIncidentsRestoreProgressViewModel(context, restoreIncidents, _confirmationRequester, _incidentsRestorer, _resourceProvider, _formatProvider, _uiJobExecuter, closer);
			var summaryViewModel = new DlpIncidentsRestoreSummaryViewModel(_incidentsRestorer, _resourceProvider, _formatProvider);
			// The page order (parameters, progress, summary) comes from the array order; each
			// view's DataContext is bound to its page view model.
			var navigationWindow = new NavigationWindowViewModel(
				new NavigationWindowViewModelArguments(
					_userNotifier,
					closer,
					new[]
					{
						new WizardPageDescriptor(parametersViewModel, () => new DlpIncidentsRestoreParametersView { DataContext = parametersViewModel }),
						new WizardPageDescriptor(progressViewModel, () => new DlpIncidentsRestoreProgressView { DataContext = progressViewModel }),
						new WizardPageDescriptor(summaryViewModel, () => new DlpIncidentsRestoreSummaryView { DataContext = summaryViewModel })
					},
					_helpExecuter,
					_resourceProvider));
			// Opens the wizard on the parameters page before it is returned.
			navigationWindow.MoveToFirstPage();
			return navigationWindow;
		}

		#endregion
	}
}
