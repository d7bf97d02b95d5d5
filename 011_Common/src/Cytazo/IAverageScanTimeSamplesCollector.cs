/*
 * Accepts hourly performance counter samples for the scan time statistics.
 */
using System.Diagnostics;

namespace Common.Cytazo
{
    public interface IAverageScanTimeSamplesCollector
    {
        void AddNextHourSample(CounterSample sample);
    }
}
