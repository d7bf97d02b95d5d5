/*
 * View model for the final wizard page, which reports the restore results. It holds no data until
 * the restorer raises OperationCompleted; the handler then stores the statistics and calls
 * OnPropertiesChanged so bound views re-read every property. Each formatted property inserts a
 * count into a localized string, and its matching flag is true only when that count is nonzero.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.ViewModel
{
  using System;
  using Enterprise.Common;
  using Enterprise.Common.Localizing;
  using Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services;
  using Enterprise.Ui.Mmc.Presentation.Navigation.ViewModel;

  public sealed class DlpIncidentsRestoreSummaryViewModel : PageViewModel
  {
    private readonly IFormatProvider _formatProvider;
    private readonly IResourceProvider _resourceProvider;

    private IncidentsRestoringStatistics _statistics;

    public DlpIncidentsRestoreSummaryViewModel(IIncidentsRestorer incidentsRestorer, IResourceProvider resourceProvider, IFormatProvider formatProvider)
    {
      _resourceProvider = resourceProvider;
      _formatProvider = formatProvider;

      incidentsRestorer.OperationCompleted += Weak.Action<IncidentsRestoringStatistics>(OnOperationCompleted);
    }

    public override bool IsBackEnabled
    {
      get { return false; }
    }

    public override bool IsCancelEnabled
    {
      get { return false; }
    }

    public string OveralSuccessFormatted
    {
      get
      {
        // The processed count comes first and the total second, for example "7" then "9" when
        // seven of nine incidents were processed.
        return _resourceProvider.GetString_DlpIncidentRestore_OveralSuccessfullyRestored(
          _statistics.ProcessedIncidentsCount.ToString(_formatProvider), _statistics.TotalIncidentsCount.ToString(_formatProvider));
      }
    }

    public string SkippedPreviouslyRestoredCountFormatted
    {
      get
      {
        return _resourceProvider.GetString_DlpIncidentRestore_SkippedPreviouslyRestored(_statistics.SkippedPreviouslyRestoredCount.ToString(_formatProvider));
      }
    }

    public bool AreSkippedPreviouslyRestoredExist
    {
      get
      {
        return _statistics.SkippedPreviouslyRestoredCount != 0;
      }
    }

    public string FailedToProcessIncidentsCountFormatted
    {
      get
      {
        return _resourceProvider.GetString_DlpIncidentRestore_FailedToProcessIncidentsCount(_statistics.FailedToProcessIncidentsCount.ToString(_formatProvider));
      }
    }

    public bool AreFailedToProcessIncidentsExist
    {
      get
      {
        return _statistics.FailedToProcessIncidentsCount != 0;
      }
    }

    public bool HasErrors
    {
      get
      {
        // Errors is the statistics' error message, so an empty or whitespace-only message counts
        // as no errors.
        return !Errors.IsNullOrWhiteSpace();
      }
    }

    public string Errors
    {
      get
      {
        return _statistics.ErrorMessage;
      }
    }

    private void OnOperationCompleted(IncidentsRestoringStatistics statistics)
    {
      _statistics = statistics;
      // The statistics are stored before the change notification, so bindings re-read the new
      // values rather than the old ones.
      OnPropertiesChanged();
    }
  }
}
