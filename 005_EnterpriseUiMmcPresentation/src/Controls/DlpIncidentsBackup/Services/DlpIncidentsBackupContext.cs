/*
 * Mutable holder shared between backup steps for the target file path, which starts as an empty
 * string rather than null, and a cancel-request flag; its setters raise no change notifications.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  public sealed class DlpIncidentsBackupContext
  {
    private string _backupFilePath;
    private bool _cancelOperationRequested;

    public DlpIncidentsBackupContext()
    {
      BackupFilePath = string.Empty;
    }

    public string BackupFilePath
    {
      get
      {
        return _backupFilePath;
      }

      set
      {
        _backupFilePath = value;
      }
    }

    public bool CancelOperationRequested
    {
      get
      {
        return _cancelOperationRequested;
      }

      set
      {
        _cancelOperationRequested = value;
      }
    }
  }
}
