/*
 * Reports last-day scan statistics: average scan time, total scan count and peak hourly scan
 * count.
 */
namespace Common.Cytazo
{
    public interface IAverageScanTimeSamplesCalculator
    {
        float GetAverageScanTimePerLastDay();

        long GetScanCountPerLastDay();

        long GetMaxScanCountPerHourDuringLastDay();
    }
}
