/*
 * Holds an immutable snapshot of one license key's type, expiration, owner, count, number and
 * whether it exists. The struct is serializable, which lets it be passed between modules. The
 * public constructor enforces one rule, a non-negative license count, and zero is allowed.
 * CreateDefaultValue builds the value that stands for no key: type Absent, expiration
 * DateTime.MinValue, a count of zero, exists false, and owner and number text taken from the
 * resource provider. A default(LicenseKeyInfo) skips the constructor, so its owner and number are
 * null instead of the resource texts.
 */
using System;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// Represents an aggregation of the most useful license key parameters
    /// to be consumed outside of this module.
    /// </summary>
    [Serializable]
    public struct LicenseKeyInfo
    {
        private readonly LicenseKeyType _type;
        private readonly DateTime _expiration;
        private readonly string _owner;
        private readonly int _count;
        private readonly string _number;
        private readonly bool _exists;

        public LicenseKeyInfo(LicenseKeyType type, DateTime licenseExpirationDate, string owner, int licensesCount,
            string number, bool isExists)
        {
            // licensesCount > -1 accepts 0 and above, so 0 passes and -1 fails.
            Guard.CheckTrue(licensesCount > -1, "licensesCount");
            
            _type = type;
            _expiration = licenseExpirationDate;
            _owner = owner;
            _count = licensesCount;
            _number = number;
            _exists = isExists;
        }

        public static LicenseKeyInfo CreateDefaultValue(IResourceProvider resourceProvider)
        {                        
            // The resource provider must be non-null, because its string getters are called here
            // to fill the owner and number texts.
            return new LicenseKeyInfo(LicenseKeyType.Absent, DateTime.MinValue, resourceProvider.GetString_Licensing_EmptyLicenseOwner(),
                0, resourceProvider.GetString_Licensing_EmptyLicenseNumber(), false);
        }

        public LicenseKeyType Type
        {
            get { return _type; }
        }

        public DateTime LicenseExpirationDate
        {
            get { return _expiration; }
        }

        public string Owner
        {
            get { return _owner; }
        }

        public int LicensesCount
        {
            get { return _count; }
        }

        public string Number
        {
            get { return _number; }
        }

        public bool IsExists
        {
            get { return _exists; }
        }

        public override string ToString()
        {
            // Number is not part of this text, so two keys that differ only by number print the
            // same.
            return string.Format("LicenseKeyInfo: Type={0}, Expiration={1}, Owner={2}, Count={3}, Exists={4}",
                                 Type,
                                 LicenseExpirationDate,
                                 Owner,
                                 LicensesCount,
                                 IsExists);
        }
    }
}
