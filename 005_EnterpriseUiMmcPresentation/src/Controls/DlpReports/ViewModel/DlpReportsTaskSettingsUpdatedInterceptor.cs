/*
 * Stamps DLP report schedule settings just before they are saved. The modification time is set to
 * the current UTC time, and the schedule time zone is set to the subset that the time-zone manager
 * builds from the local zone. Both values overwrite whatever the settings held.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel 
{
  using Enterprise.Common;
  using Configuration.Subsets.Scheduling;
  using Configuration.Subsets.Statistics;

  public class DlpReportsTaskSettingsUpdatedInterceptor
  {
    private readonly ICurrentTimeProvider _localTimeProvider;
    private readonly ITimeZoneInfoSubsetManager _timeZoneManager;

    public DlpReportsTaskSettingsUpdatedInterceptor(ICurrentTimeProvider localTimeProvider, ITimeZoneInfoSubsetManager timeZoneManager)
    {
      _localTimeProvider = localTimeProvider;
      _timeZoneManager = timeZoneManager;
    }

    public void UpdateSubsetBeforeSave(IDlpReportGenerationTaskScheduleSettings settings)
    {
      settings.ModificationTime = _localTimeProvider.GetCurrentUtcTime();
      settings.ScheduleTimeZone = _timeZoneManager.GetTimeZoneSubset(_localTimeProvider.LocalTimeZoneInfo);
    }
  }
}
