/*
 * View model for the wizard page shown while incidents are restored. It subscribes to the
 * restorer's Progress and OperationCompleted events, queues each progress report as a UI job, and
 * exposes the processed count, total count and message for binding. As soon as the page appears it
 * executes the wizard's Next command itself. Back, Next and CanCancel all report false. A cancel
 * request asks the user for confirmation, then sets the flag in the shared restore context and
 * closes the dialog.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel
{
  using System;
  using System.Linq.Expressions;
  using System.Windows.Forms;

  using Enterprise.Common;
  using Enterprise.Common.Localizing;
  using Enterprise.Common.Threading;
  using Enterprise.Common.Ui;
  using Enterprise.Ui.Mmc.InputServices;
  using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
  using Enterprise.Ui.Mmc.Presentation.Commands;
  using Enterprise.Ui.Mmc.Presentation.Dialogs.Closers;
  using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
  using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

  public sealed class DlpIncidentsRestoreProgressViewModel : PageViewModel, ICancelableOperationPage
  {
    /// <summary>
    /// Set once OnOperationCompleted runs; after that, cancel requests are ignored without asking
    /// the user.
    /// </summary>
    private bool _operationCompleted = false;
    private uint _processedIncidentsCount;
    private uint _totalIncidentsCount;
    private string _progressMessage;
    private readonly IConfirmationRequester _confirmationRequester;
    private readonly DlpIncidentsRestoreContext _context;
    private readonly IFormatProvider _formatProvider;
    private readonly IResourceProvider _resourceProvider;
    private readonly IUiJobExecuter _uiJobExecuter;
    private readonly IDialogCloser _dialogCloser;

    public DlpIncidentsRestoreProgressViewModel(DlpIncidentsRestoreContext context, IAsyncCommandExecuter backupIncidents, IConfirmationRequester confirmationRequester,
      IIncidentsRestorer incidentsRestorer, IResourceProvider resourceProvider, IFormatProvider formatProvider, IUiJobExecuter uiJobExecuter, IDialogCloser dialogCloser)
      : base(backupIncidents, new EmptyAsyncCommand())
    {
      _context = context;
      _confirmationRequester = confirmationRequester;
      _resourceProvider = resourceProvider;
      _formatProvider = formatProvider;
      _uiJobExecuter = uiJobExecuter;
      _dialogCloser = dialogCloser;

      incidentsRestorer.Progress += Weak.Action<IncidentsRestoringStatistics>(OnProgress);
      incidentsRestorer.OperationCompleted += Weak.Action<IncidentsRestoringStatistics>(OnOperationCompleted);

      ProcessedIncidentsCount = 0;
      TotalIncidentsCount = 1;// To force progress bar to do lag out animation until first progress callback arrives.
      ProgressMessage = _resourceProvider.GetString_DlpIncidentRestore_PrepearingForIncidentsRestore();
    }

    public override bool IsBackEnabled
    {
      get { return false; }
    }

    public override bool IsNextEnabled
    {
      get { return false; }
    }

    public uint ProcessedIncidentsCount
    {
      get
      {
        return _processedIncidentsCount;
      }

      private set
      {
        // Assigning an equal value raises no PropertyChanged, so a repeated progress report with
        // the same count causes no rebinding.
        if (_processedIncidentsCount == value)
          return;

        _processedIncidentsCount = value;
        InvokePropertyChanged(() => ProcessedIncidentsCount);
      }
    }

    public uint TotalIncidentsCount
    {
      get
      {
        return _totalIncidentsCount;
      }

      private set
      {
        if (_totalIncidentsCount == value)
          return;

        _totalIncidentsCount = value;
        InvokePropertyChanged(() => TotalIncidentsCount);
      }
    }

    public string ProgressMessage
    {
      get { return _progressMessage; }

      set
      {
        if (string.Equals(_progressMessage, value))
          return;

        _progressMessage = value;
        InvokePropertyChanged(() => ProgressMessage);
      }
    }

    public bool CanCancel
    {
      get { return false; }
    }

    /// <summary>
    /// The page starts the operation itself as soon as it is shown, because the user has no enabled
    /// Next button here.
    /// </summary>
    public override void OnPageDisplayed()
    {
      Wizard.NextCommand.Execute();
    }

    public void RequestCancelOperation()
    {
      if (_operationCompleted)
        return;

      _confirmationRequester.RequestConfirmation(_resourceProvider.GetString_DlpIncidentRestore_DoCancelIncidentsRestore(), () =>
      {
        // The flag is set before the dialog closes, so it is already in the context when the
        // dialog returns Cancel.
        _context.CancelOperationRequested = true;
        _dialogCloser.CloseWithResult(DialogResult.Cancel);
      }, ConfirmationDefaultMessageBoxButton.Yes);
    }

    private void OnProgress(IncidentsRestoringStatistics progress)
    {
      // The handler body goes through _uiJobExecuter instead of setting bound properties on the
      // raising thread. The message reads the properties that were just set, so a report of 3
      // processed out of 10 produces the strings "3" and "10", formatted with _formatProvider.
      _uiJobExecuter.Add(
        () =>
        {
          TotalIncidentsCount = progress.TotalIncidentsCount;
          ProcessedIncidentsCount = progress.ProcessedIncidentsCount;
          ProgressMessage = _resourceProvider.GetString_DlpIncidentRestore_WaitForIncidentsRestore(
                                  ProcessedIncidentsCount.ToString(_formatProvider),TotalIncidentsCount.ToString(_formatProvider));
        });
    }

    private void OnOperationCompleted(IncidentsRestoringStatistics statistics)
    {
      _operationCompleted = true;
    }
  }
}
