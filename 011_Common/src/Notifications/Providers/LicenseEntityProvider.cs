using System.Collections.Generic;
using System.Globalization;
using Enterprise.Common.Localizing;
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Notifications.Providers
{
    /// <summary>
    /// Gives the licence entities of a licence notification from one licensing status.
    /// </summary>
    public sealed class LicenseEntityProvider : IEntityValueProvider
    {
        /// <summary>
        /// The entity values, taken from the status at construction.
        /// </summary>
        private readonly IDictionary<string, string> _values;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseEntityProvider"/> class.
        /// </summary>
        /// <param name="licensingStatus">The licensing status.</param>
        /// <param name="resourceProvider">The resource provider, for the texts of an absent key.</param>
        public LicenseEntityProvider(LicensingStatusInfo2 licensingStatus, IResourceProvider resourceProvider)
        {
            var activeKey = licensingStatus.ActiveKey;
            var isKeyInstalled = activeKey != null && activeKey.Type != LicenseKeyType.Absent;

            // Without an installed key the owner and number read as the product's texts for an
            // empty licence, as in the licence details.
            _values = new Dictionary<string, string>
            {
                ["LICENSE_OWNER"] = isKeyInstalled ? activeKey.Owner : resourceProvider.GetString_Licensing_EmptyLicenseOwner(),
                ["LICENSE_NUMBER"] = isKeyInstalled ? activeKey.SerialNumber : resourceProvider.GetString_Licensing_EmptyLicenseNumber(),
                ["LICENSE_EXPIRATION_DATE"] = licensingStatus.LicenseExpirationDate.ToString("d", CultureInfo.CurrentCulture),
                ["LICENSE_DAYS_TILL_EXPIRATION"] = licensingStatus.DaysTillExpirationDate.ToString(CultureInfo.InvariantCulture),
                ["LICENSE_INVALIDITY_REASON"] = licensingStatus.InvalidityReason.ToString()
            };
        }

        /// <inheritdoc/>
        public bool TryGetValue(string entityName, out string value)
        {
            return _values.TryGetValue(entityName, out value);
        }
    }
}
