using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Represents the result of license applicability checking.
    /// </summary>
    [Serializable]
    public sealed class LicenseApplicabilityCheckResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseApplicabilityCheckResult"/> class.
        /// </summary>
        /// <param name="isLicenseApplicable">Flag which is indicates whether product has license to use object or not.</param>
        /// <param name="result">Details of operation result.</param>
        /// <param name="licensingStatusInfo">Licensing status information.</param>
        public LicenseApplicabilityCheckResult(bool isLicenseApplicable, LicenseOperationResult result, LicensingStatusInfo licensingStatusInfo)
        {
            // Stored unchecked and read-only afterwards. A null licensingStatusInfo is accepted,
            // and ToString then prints an empty StatusInfo.
            IsLicenseApplicable = isLicenseApplicable;
            Result = result;
            LicensingStatusInfo = licensingStatusInfo;
        }

        /// <summary>
        /// Flag which is indicates whether product has license to use object or not.
        /// </summary>
        public bool IsLicenseApplicable { get; }

        /// <summary>
        /// Details of operation result.
        /// </summary>
        public LicenseOperationResult Result { get; }

        /// <summary>
        /// Licensing status information.
        /// </summary>
        public LicensingStatusInfo LicensingStatusInfo { get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // Result is a struct with its own ToString, so this text embeds "Status: ...,
            // StatusCode: ..." followed by the whole status text.
            return string.Format("LicenseApplicabilityCheckResult(IsApplicable={0};", IsLicenseApplicable) +
                string.Format("Result={0};StatusInfo={1})", Result, LicensingStatusInfo);
        }
    }
}
