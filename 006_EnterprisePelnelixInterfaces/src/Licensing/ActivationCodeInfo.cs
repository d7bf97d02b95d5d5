using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Represents information about activation code
    /// </summary>
    [Serializable]
    public sealed class ActivationCodeInfo
    {
        /// <summary>
        /// Creates new ActivationCodeInfo
        /// </summary>
        public ActivationCodeInfo(string licenseId, LicenseKeyType licenseType, int licenseTerm, DateTime expirationDate)
        {
            // Values are stored unchecked, and the object cannot change after construction.
            LicenseId = licenseId;
            LicenseType = licenseType;
            LicenseTerm = licenseTerm;
            ExpirationDate = expirationDate;
        }

        /// <summary>
        /// License Id
        /// </summary>
        public string LicenseId { get; }

        /// <summary>
        /// License Type
        /// </summary>
        public LicenseKeyType LicenseType { get; }

        /// <summary>
        /// License term (in days)
        /// </summary>
        public int LicenseTerm { get; }

        /// <summary>
        /// License expiration date
        /// </summary>
        public DateTime ExpirationDate { get; }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Example: Id "A1", Commercial, term 365 gives
            // "ActivationCodeInfo(Id=A1;Type=Commercial;Term=365;ExpirationDate=...)", with the
            // date in the current culture.
            return string.Format("ActivationCodeInfo(Id={0};Type={1};", LicenseId, LicenseType) +
                string.Format("Term={0};ExpirationDate={1})", LicenseTerm, ExpirationDate);
        }
    }
}
