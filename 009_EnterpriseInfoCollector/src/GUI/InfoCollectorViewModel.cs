/*
 * View model for the collector window. It exposes the archive folder, which is read from and
 * written straight to the shared settings object. It also offers a command that starts collection
 * on the application controller and one that picks a folder. Progress and status events from the
 * controller update the bound properties, and each setter raises a change notification so the view
 * refreshes.
 */
using System.Windows.Forms;
using Enterprise.InfoCollector.Services;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.InfoCollector.GUI
{
  public sealed class InfoCollectorViewModel : ViewModelBase
  {
    public InfoCollectorViewModel(InfoCollectorSettings settings, ApplicationControllerBase applicationController)
    {
      _settings = settings;
      CollectInformationCommand = new CommandSkeleton(_ => applicationController.CollectInformation());
      ChooseArchiveFolderCommand = new CommandSkeleton(_ => ChooseArchiveFolder());

      // The controller keeps references to these handlers, so the view model stays reachable for
      // as long as the controller is and the handlers stay subscribed.
      applicationController.OperationProgressChanged += OnOperationProgressChanged;
      applicationController.OperationStatusChanged += OnOperationStatusChanged;

      // Read once here; later changes on the controller are not reflected.
      IsNotWindowsCoreInstallation = !applicationController.IsWindowsCoreInstallation;
    }

    public bool IsNotWindowsCoreInstallation { get; private set; }

    public string ArchiveFolder
    {
      get { return _settings.ArchiveFolder; }
      set
      {
        _settings.ArchiveFolder = value;
        InvokePropertyChanged(() => ArchiveFolder);
      }
    }

    public CommandSkeleton CollectInformationCommand { get; private set; }

    public CommandSkeleton ChooseArchiveFolderCommand { get; private set; }

    public bool IsOperationInProgress
    {
      get { return _isOperationInProgress; }
      private set
      {
        _isOperationInProgress = value;
        InvokePropertyChanged(() => IsOperationInProgress);
      }
    }

    public int ProgressPercentage
    {
      get { return _progressPercentage; }
      set
      {
        _progressPercentage = value;
        InvokePropertyChanged(() => ProgressPercentage);
      }
    }

    public string CurrentTaskDescription
    {
      get { return _currentTaskDescription; }
      private set
      {
        _currentTaskDescription = value;
        InvokePropertyChanged(() => CurrentTaskDescription);
      }
    }

    private void OnOperationStatusChanged(OperationStatusChangedEventArgs eventArgs)
    {
      IsOperationInProgress = eventArgs.IsOperationInProgress;
    }

    private void OnOperationProgressChanged(OperationProgressChangedEventArgs eventArgs)
    {
      ProgressPercentage = eventArgs.ProgressPercentage;
      CurrentTaskDescription = eventArgs.CurrentTaskDescription;
    }

    private void ChooseArchiveFolder()
    {
      using (var folderBrowser = CreateFolderChoosingDialog())
      {
        // Cancelling the dialog leaves the folder unchanged. A chosen path goes through the
        // setter, so both the settings and the view update.
        if (folderBrowser.ShowDialog() != DialogResult.OK) return;
        ArchiveFolder = folderBrowser.SelectedPath;
      }
    }

    private FolderBrowserDialog CreateFolderChoosingDialog()
    {
      // The dialog opens at the current folder.
      return new FolderBrowserDialog { SelectedPath = ArchiveFolder, ShowNewFolderButton = true };
    }

    private bool _isOperationInProgress;

    private int _progressPercentage;

    private string _currentTaskDescription;

    private readonly InfoCollectorSettings _settings;
  }
}
