/*
 * Stores which statistics period the dashboard shows. Month is value 0, the enum's default.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public enum StatisticsPeriod
    {
        Month,
        Week
    }

    public interface IDlpStatisticsDashboardPreferencesSubset
    {
        StatisticsPeriod Period { get; set; }
    }
}
