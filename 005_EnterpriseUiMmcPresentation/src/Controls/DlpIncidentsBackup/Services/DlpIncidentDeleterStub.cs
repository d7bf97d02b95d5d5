/*
 * Implements IDlpIncidentDeleter with both methods left empty, so no incident is ever deleted
 * through it.
 */
using Enterprise.Common.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
  public class DlpIncidentDeleterStub : IDlpIncidentDeleter
  {
    #region Public Methods
    public void Delete(long incidentMetadataId)
    {
    }

    public void DeleteAllArchivedIncidents()
    {
    }
    #endregion
  }
}
