/*
 * Holds an immutable, serializable snapshot of licensing status: the active and additional keys,
 * whether the product works, whether updates are allowed, the expiration date, the days left until
 * it, why the license is invalid, and the functionality level. The constructor stores every
 * argument as given and does not check that the fields agree with each other. IsValid is the only
 * derived value: it needs both a functional license and an invalidity reason of Valid. ToString
 * nests the two keys' own text and leaves out update permission, expiration date and days left.
 */
using System;
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// Represents a licensing status read by Enterprise modules
    /// </summary>
    [Serializable]
    public struct LicensingStatusInfo
    {
        private readonly LicenseKeyInfo _activeKey;
        private readonly LicenseKeyInfo _additionalKey;
        private readonly bool _isFunctional;
        private readonly bool _isUpdateAllowed;
        private readonly InvalidityReason _invalidityReason;
        private readonly FunctionalityLevel _functionalityLevel;
        private readonly DateTime _licenseExpirationDate;
        private readonly int _daysTillExpirationDate;

        /// <summary>
        /// The expiration date and days arguments come before the invalidity reason and level, an
        /// order that differs from the field order, so positional callers must follow this
        /// signature.
        /// </summary>
        public LicensingStatusInfo(LicenseKeyInfo activeKey, LicenseKeyInfo additionalKey, bool isFunctional, 
            bool isUpdateAllowed, DateTime licenseExpirationDate, int daysTillExpirationDate, InvalidityReason invalidityReason, 
            FunctionalityLevel functionalityLevel)
        {
            _activeKey = activeKey;
            _additionalKey = additionalKey;
            _isFunctional = isFunctional;
            _isUpdateAllowed = isUpdateAllowed;
            _licenseExpirationDate = licenseExpirationDate;
            _daysTillExpirationDate = daysTillExpirationDate;
            _invalidityReason = invalidityReason;
            _functionalityLevel = functionalityLevel;
        }

        public LicenseKeyInfo ActiveKey
        {
            get { return _activeKey; }
        }

        public LicenseKeyInfo AdditionalKey
        {
            get { return _additionalKey; }
        }

        public bool IsFunctional
        {
            get { return _isFunctional; }
        }

        public bool IsUpdateAllowed
        {
            get { return _isUpdateAllowed; }
        }

        public InvalidityReason InvalidityReason
        {
            get { return _invalidityReason; }
        }
        
        public FunctionalityLevel FunctionalityLevel
        {
            get { return _functionalityLevel; }
        }

        public DateTime LicenseExpirationDate
        {
            get { return _licenseExpirationDate; }
        }

        public int DaysTillExpirationDate
        {
            get { return _daysTillExpirationDate; }
        }

        public bool IsValid
        {
            // A functional license with any reason other than Valid, or a Valid reason on a
            // non-functional license, is not valid.
            get { return IsFunctional && (InvalidityReason == InvalidityReason.Valid); }
        }

        public override string ToString()
        {
            // Each key's part comes from LicenseKeyInfo.ToString, so it carries that method's
            // fields and leaves out the key numbers.
            return
                    "\nLicensingStatusInfo:\n"
                    + string.Format("  ActiveKey={0}, \n", ActiveKey)
                    + string.Format("  AdditionalKey={0},\n", AdditionalKey)
                    + string.Format("  IsFunctional={0},\n", IsFunctional)
                    + string.Format("  InvalidityReason={0},\n", InvalidityReason)
                    + string.Format("  FunctionalityLevel={0}", FunctionalityLevel);
        }
    }
}
