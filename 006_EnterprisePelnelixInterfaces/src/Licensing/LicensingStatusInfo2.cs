using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Licensing status information
    /// </summary>
    [Serializable]
    public sealed class LicensingStatusInfo2
    {
        /// <summary>
        /// Licensing status information when there is no active key installed.
        /// </summary>
        public static readonly LicensingStatusInfo2 NoLicense =
            new LicensingStatusInfo2(LicenseKeyInfo2.Absent, LicenseKeyInfo2.Absent, DateTime.MinValue, DateTime.MinValue, 0, 0, InvalidityReason.NoLicenseKey, false, false);

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingStatusInfo2"/> class.
        /// </summary>
        /// <param name="activeKey">Active key information.</param>
        /// <param name="additionalKey">Additional key information.</param>
        /// <param name="licenseApplicationDate">License application date.</param>
        /// <param name="licenseExpirationDate">License expiration date.</param>
        /// <param name="daysTillExpirationDate">Days till expiration date. May be negative.</param>
        /// <param name="daysTillGracePeriodExpiration">Days till grace period expiration date. May be negative.</param>
        /// <param name="invalidityReason">Reason of why current active key is valid, corrupted or expired.</param>
        /// <param name="isFunctional">Flag which indicates whether product is functional or not.</param>
        /// <param name="isUpdateAllowed">Flag which indicates whether updates are allowed or not.</param>
        public LicensingStatusInfo2(LicenseKeyInfo2 activeKey, LicenseKeyInfo2 additionalKey,
            DateTime licenseApplicationDate, DateTime licenseExpirationDate, int daysTillExpirationDate, int daysTillGracePeriodExpiration,
            InvalidityReason invalidityReason, bool isFunctional, bool isUpdateAllowed)
        {
            // Values are stored unchecked. NoLicense passes LicenseKeyInfo2.Absent keys, MinValue
            // dates, zero days, NoLicenseKey and both flags false, so its FunctionalityLevel is
            // NoFeatures.
            ActiveKey = activeKey;
            AdditionalKey = additionalKey;
            LicenseApplicationDate = licenseApplicationDate;
            LicenseExpirationDate = licenseExpirationDate;
            // Both day counts can be negative once the date has passed, for example -3 three days
            // after expiry. They are fixed at construction and not recomputed.
            DaysTillExpirationDate = daysTillExpirationDate;
            DaysTillGracePeriodExpiration = daysTillGracePeriodExpiration;
            InvalidityReason = invalidityReason;
            IsFunctional = isFunctional;
            IsUpdateAllowed = isUpdateAllowed;
            // FunctionalityLevel is derived from the two flags, not passed in, so it always agrees
            // with IsFunctional and IsUpdateAllowed.
            FunctionalityLevel = GetFunctionalityLevel(isFunctional, isUpdateAllowed);
        }

        /// <summary>
        /// Active key information
        /// </summary>
        public LicenseKeyInfo2 ActiveKey { get; }

        /// <summary>
        /// Additional key information
        /// </summary>
        public LicenseKeyInfo2 AdditionalKey { get; }

        /// <summary>
        /// License application date
        /// </summary>
        public DateTime LicenseApplicationDate { get; }

        /// <summary>
        /// License expiration date
        /// </summary>
        public DateTime LicenseExpirationDate { get; }

        /// <summary>
        /// Days till expiration date. May be negative.
        /// </summary>
        public int DaysTillExpirationDate { get; }

        /// <summary>
        /// Days till grace period expiration date. May be negative.
        /// </summary>
        public int DaysTillGracePeriodExpiration { get; }

        /// <summary>
        /// Reason of why current active key is valid, corrupted or expired.
        /// </summary>
        public InvalidityReason InvalidityReason { get; }

        /// <summary>
        /// Flag which indicates whether product is functional or not.
        /// </summary>
        public bool IsFunctional { get; }

        /// <summary>
        /// Flag which indicates whether updates are allowed or not.
        /// </summary>
        public bool IsUpdateAllowed { get; }

        /// <summary>
        /// Product's level of functioning 
        /// </summary>
        public FunctionalityLevel FunctionalityLevel { get; }

        /// <inheritdoc/>
        public override string ToString()
        {
            // The text begins with "LicensingStatusInfo(" like the first type, so a log line does
            // not show which type produced it. Each key prints through LicenseKeyInfo2.ToString,
            // including owner, serial, position code and product name.
            return string.Format("LicensingStatusInfo(ActiveKey={0};AdditionalKey={1};InvalidityReason={2};", ActiveKey, AdditionalKey, InvalidityReason) +
                string.Format("FunctionalityLevel={0};ExpirationDate={1};", FunctionalityLevel, LicenseExpirationDate) +
                string.Format("DaysTillExpiration={0}", DaysTillExpirationDate);
        }

        /// <summary>
        /// true/true maps to FullFunctionality, true/false to FunctionWithoutUpdates, false/true to
        /// OnlyUpdates and false/false to NoFeatures. The enum numbers do not follow this order, so
        /// levels cannot be ranked by value.
        /// </summary>
        private static FunctionalityLevel GetFunctionalityLevel(bool isFunctional, bool isUpdateAllowed)
        {
            if (isFunctional && isUpdateAllowed)
            {
                return FunctionalityLevel.FullFunctionality;
            }
            else if (isFunctional)
            {
                return FunctionalityLevel.FunctionWithoutUpdates;
            }
            else if (isUpdateAllowed)
            {
                return FunctionalityLevel.OnlyUpdates;
            }

            return FunctionalityLevel.NoFeatures;
        }
    }
}
