/*
 * Adds a way to reload permissions to the Cytazo statistics permission check.
 */
using Enterprise.AI.Interfaces;

namespace Common.Cytazo
{
    public interface IRenviliaCytazoStatisticsPermissionChecker : ICytazoStatisticsPermissionChecker
    {
        void RefreshPermissions();
    }
}
