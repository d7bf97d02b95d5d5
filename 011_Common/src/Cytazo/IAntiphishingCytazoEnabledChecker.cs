/*
 * Adds to the statistics check whether detection through Cytazo is enabled for antiphishing.
 */
using Enterprise.Scanning.Common.Cytazo;

namespace Common.Cytazo
{
    public interface IAntiphishingCytazoEnabledChecker : ICytazoStatisticsEnabledChecker
    {
        bool IsDetectByCytazoEnabled();
    }
}
