/*
 * Builds the three-page DLP incident backup wizard (parameters, progress, summary) as a
 * NavigationWindowViewModel. Each CreateWizard call makes a new DlpIncidentsBackupContext. That
 * one object is passed to the parameters page, the progress page and the archive command, so
 * whatever the user sets on the first page is what the archiver receives. The archive command is
 * built first because the progress page needs it. The archive command reads the pageable view
 * model's current filter only when it runs.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using Enterprise.Backup.MetadataStore;
	using Enterprise.Common.Dlp;
	using Enterprise.Common.Localizing;
	using Enterprise.Common.Logging;
	using Enterprise.Common.Threading;
	using Enterprise.Common.Ui;
	using Enterprise.Ui.Mmc.InputServices;
	using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
	using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel;
	using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.View;
	using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel;
	using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
	using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;
	using Enterprise.Ui.Mmc.Presentation.ViewModel;
	using PostSharp.Patterns.Contracts;

	/// <summary>
	/// TItem must be an incident view model over TDlpIncident, which matches the type arguments of
	/// the pageable view model this factory reads.
	/// </summary>
	public sealed class DlpIncidentsBackupWizardFactory<TItem, TDlpIncident>
		where TItem : DlpIncidentViewModelBase<TDlpIncident>
		where TDlpIncident : DlpIncidentBase
	{
		#region Readonly variables declarations.

		/// <summary>
		/// CurrentFilter is read twice: once when the parameters page is built, and again each time
		/// the archive command runs.
		/// </summary>
		private readonly DlpIncidentsAsyncPageableViewModel<TItem, TDlpIncident> _asyncPageableViewModel;
		private readonly IConfirmationRequester _confirmationRequester;
		private readonly IFormatProvider _formatProvider;
		private readonly IHelpExecuter _helpExecuter;
		private readonly IIncidentsArchiver _incidentsArchiver;
		private readonly IMetadataProvider _metadataProvider;
		private readonly IResourceProvider _resourceProvider;
		/// <summary>
		/// Used as the save-file dialog and handed only to the parameters page.
		/// </summary>
		private readonly IFilePathRequester _saveFileDialog;
		private readonly IUiJobExecuter _uiJobExecuter;
		private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
		private readonly IUserNotifier _userNotifier;
		private readonly IComponentLogger _logger;
		private readonly AsyncCommandExecuterFactory _asyncCommandExecuterFactory;

		#endregion

		#region Constructors declarations.

		/// <summary>
		/// The PostSharp [Required] contracts reject a null value for every argument, so each field
		/// below is non-null after construction.
		/// </summary>
		public DlpIncidentsBackupWizardFactory(
			[Required] DlpIncidentsAsyncPageableViewModel<TItem, TDlpIncident> asyncPageableViewModel,
			[Required] IConfirmationRequester confirmationRequester,
			[Required] IHelpExecuter helpExecuter,
			[Required] IIncidentsArchiver incidentsArchiver,
			[Required] IResourceProvider resourceProvider,
			[Required] IFilePathRequester saveFileDialog,
			[Required] IUserNotifier userNotifier,
			[Required] IFormatProvider formatProvider,
			[Required] IUiJobExecuter uiJobExecuter,
			[Required] ITrackableAsyncOperationPerformer asyncOperationPerformer,
			[Required] IMetadataProvider metadataProvider,
			[Required] IComponentLogger logger,
			[Required] AsyncCommandExecuterFactory asyncCommandExecuterFactory)
		{
			_asyncPageableViewModel = asyncPageableViewModel;
			_confirmationRequester = confirmationRequester;
			_helpExecuter = helpExecuter;
			_incidentsArchiver = incidentsArchiver;
			_resourceProvider = resourceProvider;
			_saveFileDialog = saveFileDialog;
			_userNotifier = userNotifier;
			_formatProvider = formatProvider;
			_uiJobExecuter = uiJobExecuter;
			_asyncOperationPerformer = asyncOperationPerformer;
			_metadataProvider = metadataProvider;
			_logger = logger;
			_asyncCommandExecuterFactory = asyncCommandExecuterFactory;
		}

		#endregion


		#region Methods and Static methods declarations.

		public NavigationWindowViewModel CreateWizard(IDialogCloser closer)
		{
			// A new context per wizard keeps settings and the cancel flag of one wizard apart from
			// any other.
			var context = new DlpIncidentsBackupContext();
			// Created before the pages because DlpIncidentsBackupProgressViewModel takes the
			// command as a constructor argument.
			var backupIncidents = this.CreateBackupHandler(context);
			return this.CreateWizardViewModel(closer, context, backupIncidents);
		}

		private IAsyncCommandExecuter CreateBackupHandler(DlpIncidentsBackupContext context)
		{
			var backupIncidents = _asyncCommandExecuterFactory.CreateAsyncCommandExecuter(
				() =>
				{
					// The flag is cleared at the start of every run, so a cancel left set by an
					// earlier run of this wizard does not stop the new one.
					context.CancelOperationRequested = false;
					// The filter is read here at run time, so a filter change made after the
					// wizard opens is used by the archive.
					_incidentsArchiver.Archive(context, _asyncPageableViewModel.CurrentFilter);
				});
			return backupIncidents;
		}

		private NavigationWindowViewModel CreateWizardViewModel(IDialogCloser closer, DlpIncidentsBackupContext context, IAsyncCommandExecuter backupIncidents)
		{
			// Gets the filter value as it is when the wizard is created, together with the shared
			// context it fills in.
			var parametersViewModel = new DlpIncidentsBackupParametersViewModel(context, _saveFileDialog, _resourceProvider, _formatProvider, _metadataProvider, _asyncPageableViewModel.CurrentFilter, _asyncOperationPerformer, _logger);
			// Receives the closer so it can close the dialog, and the archive command it starts.
			var progressViewModel = new DlpIncidentsBackupProgressViewModel(context, backupIncidents, _confirmationRequester, _incidentsArchiver, _resourceProvider, _uiJobExecuter, _formatProvider, closer);
			var summaryViewModel = new DlpIncidentsBackupSummaryViewModel(_incidentsArchiver, _resourceProvider, _formatProvider);
			// The array order sets the page order; each page's view comes from a delegate that
			// binds the view's DataContext to the matching page view model.
			var navigationWindow = new NavigationWindowViewModel(
				new NavigationWindowViewModelArguments(
					_userNotifier,
					closer,
					new[]
					{
						new WizardPageDescriptor(parametersViewModel, () => new DlpIncidentsBackupParametersView { DataContext = parametersViewModel }),
						new WizardPageDescriptor(progressViewModel, () => new DlpIncidentsBackupProgressView { DataContext = progressViewModel }),
						new WizardPageDescriptor(summaryViewModel, () => new DlpIncidentsBackupSummaryView { DataContext = summaryViewModel })
					},
					_helpExecuter,
					_resourceProvider));
			// Without this call the returned window would not be positioned on the parameters
			// page.
			navigationWindow.MoveToFirstPage();
			return navigationWindow;
		}
		
		#endregion
	}
}
