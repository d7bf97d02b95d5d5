/*
 * Interprets a LicensingStatusInfo expiration date, treating any value at or below the file-time
 * epoch in UTC as no date at all.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Licensing;

namespace Common.Dashboard
{
    public static class LicensingHelper
    {
        private static readonly DateTime MinimumLicenseDateTime = DateTime.FromFileTime(0).ToUniversalTime();

        /// <summary>
        /// Returns true once now plus expirationDays reaches the expiry. With expirationDays 30, an
        /// expiry 20 days out gives true and one 45 days out gives false. Equality and past dates
        /// give true.
        /// </summary>
        public static bool IsLicenseExpiringSoon(ICurrentTimeProvider currentTimeProvider, LicensingStatusInfo licensingStatusInfo, int expirationDays)
        {
            if (licensingStatusInfo.LicenseExpirationDate <= MinimumLicenseDateTime)
            {
                return false;
            }

            var expirationDate = currentTimeProvider.GetCurrentUtcTime() + TimeSpan.FromDays(expirationDays);
            if (expirationDate < licensingStatusInfo.LicenseExpirationDate)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Strict greater-than, so the epoch itself becomes null, the same boundary
        /// IsLicenseExpiringSoon treats as no date.
        /// </summary>
        public static DateTime? GetNullableLicenseExpirationDate(LicensingStatusInfo licensingStatusInfo)
        {
            return (licensingStatusInfo.LicenseExpirationDate > MinimumLicenseDateTime)
                       ? licensingStatusInfo.LicenseExpirationDate
                       : (DateTime?)null;
        }
    }
}
