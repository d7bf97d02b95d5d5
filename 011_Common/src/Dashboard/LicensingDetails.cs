/*
 * Carries a license snapshot for the dashboard as a mutable record. LicensingHelper's two methods
 * produce values shaped for its expiration date and its expire-soon flag.
 */
using System;
using Enterprise.Common.Licensing;
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Common.Dashboard
{
    public sealed class LicensingDetails
    {
        public LicensingDetails()
        {
        }

        /// <summary>
        /// Stores each argument unchanged with no checks; licencedMailboxNumber is unsigned, so a
        /// negative count cannot be passed.
        /// </summary>
        public LicensingDetails(
            bool licenseIsValid,
            FunctionalityLevel licenseFunctionality,
            InvalidityReason licenseStatus,
            DateTime? licenseExpirationDate,
            bool willExpireSoon,
            uint licencedMailboxNumber,
            AdditionalLicenseStatus additionalLicenseStatus)
        {
            this.LicenseIsValid = licenseIsValid;
            this.LicenseFunctionality = licenseFunctionality;
            this.LicenseStatus = licenseStatus;
            this.LicenseExpirationDate = licenseExpirationDate;
            this.WillExpireSoon = willExpireSoon;
            this.LicencedMailboxNumber = licencedMailboxNumber;
            this.AdditionalLicenseStatus = additionalLicenseStatus;
        }

        public bool LicenseIsValid { get; set; }

        public FunctionalityLevel LicenseFunctionality { get; set; }

        public InvalidityReason LicenseStatus { get; set; }

        /// <summary>
        /// Nullable, so a missing date can be null rather than a sentinel, matching what
        /// LicensingHelper.GetNullableLicenseExpirationDate returns.
        /// </summary>
        public DateTime? LicenseExpirationDate { get; set; }

        public bool WillExpireSoon { get; set; }

        public uint LicencedMailboxNumber { get; set; }

        public AdditionalLicenseStatus AdditionalLicenseStatus { get; set; }
    }
}
