using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Contains information about license key object
    /// </summary>
    [Serializable]
    public sealed class LicenseKeyInfo2
    {
        /// <summary>
        /// Absent license key information.
        /// </summary>
        public static readonly LicenseKeyInfo2 Absent = new LicenseKeyInfo2(LicenseKeyType.Absent, DateTime.MinValue, 0, string.Empty, 0, string.Empty, false, 0, false,
            DateTime.MinValue, SubscriptionInfo.Absent, string.Empty, string.Empty);

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseKeyInfo2"/> class.
        /// </summary>
        /// <param name="type">License key type.</param>
        /// <param name="licenseExpirationDate">License expiratio date.</param>
        /// <param name="daysTillExpirationDate">Days till expiration date from current date.</param>
        /// <param name="owner">Client name.</param>
        /// <param name="licensesCount">Licenses count.</param>
        /// <param name="serialNumber">Serial number.</param>
        /// <param name="isInstalled">Flag which indicates that key is installed. 
        /// For instance, hash not found during signature check for reinstalled on different stations keys.</param> 
        /// <param name="lifeSpan">Depending on license type life time in days</param>
        /// <param name="isActivationTicket">Flag which indicates that key is installed as ticket</param>
        /// <param name="creationDate">Key creation date</param>
        /// <param name="subscriptionInfo">Subscription info</param>
        /// <param name="positionCode">Position code</param>
        /// <param name="productName">Product name</param>
        public LicenseKeyInfo2(LicenseKeyType type, DateTime licenseExpirationDate,
            int daysTillExpirationDate, string owner, int licensesCount, string serialNumber, bool isInstalled, int lifeSpan,
            bool isActivationTicket, DateTime creationDate, SubscriptionInfo subscriptionInfo, string positionCode, string productName)
        {
            // Nothing is validated. Absent is built here with MinValue dates, zero counts, false
            // flags, SubscriptionInfo.Absent, and empty PositionCode and ProductName. Unlike
            // LicenseKeyInfo, this type has no IsNotForResale.
            Type = type;
            LicenseExpirationDate = licenseExpirationDate;
            Owner = owner;
            LicensesCount = licensesCount;
            SerialNumber = serialNumber;
            IsInstalled = isInstalled;
            LifeSpan = lifeSpan;
            IsActivationTicket = isActivationTicket;
            CreationDate = creationDate;
            // DaysTillExpirationDate is a snapshot taken at construction; it is never recomputed
            // as time passes.
            DaysTillExpirationDate = daysTillExpirationDate;
            // subscriptionInfo is stored as given, so a null argument leaves SubscriptionInfo null
            // and ToString prints it empty.
            SubscriptionInfo = subscriptionInfo;
            PositionCode = positionCode;
            ProductName = productName;
        }

        /// <summary>
        /// License key type.
        /// </summary>
        public LicenseKeyType Type { get; }

        /// <summary>
        /// License expiratio date.
        /// </summary>
        public DateTime LicenseExpirationDate { get; }

        /// <summary>
        /// Days till expiration date from current date.
        /// </summary>
        public int DaysTillExpirationDate { get; }

        /// <summary>
        /// Client name.
        /// </summary>
        public string Owner { get; }

        /// <summary>
        /// Licenses count.
        /// </summary>
        public int LicensesCount { get; }

        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber { get; }

        /// <summary>
        /// Flag which indicates that key is installed. For instance, hash not found during signature check for reinstalled on different stations keys
        /// </summary>
        public bool IsInstalled { get; }

        /// <summary>
        /// Depending on license type life time in days
        /// </summary>
        public int LifeSpan { get; }

        /// <summary>
        /// Flag which indicates that key is installed as ticket
        /// </summary>
        public bool IsActivationTicket { get; }

        /// <summary>
        /// Key creation date
        /// </summary>
        public DateTime CreationDate { get; }

        /// <summary>
        /// Subscription info.
        /// </summary>
        public SubscriptionInfo SubscriptionInfo { get; }

        /// <summary>
        /// Position code.
        /// </summary>
        public string PositionCode { get; }

        /// <summary>
        /// Product name.
        /// </summary>
        public string ProductName { get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // The text includes Owner, SerialNumber, PositionCode and ProductName, so any log of
            // this object carries them. Dates use the current culture.
            return
                $"LicenseKeyInfo: Type={Type}, Expiration={LicenseExpirationDate}, DaysTillExpiration={DaysTillExpirationDate}, Owner={Owner}, Count={LicensesCount}, Serial={SerialNumber}, IsInstalled={IsInstalled}, LifeSpan={LifeSpan}, IsTicket={IsActivationTicket}, CreationDate={CreationDate}, SubscriptionInfo={SubscriptionInfo}, PositionCode={PositionCode},IsActivationTicket={IsActivationTicket}, ProductName={ProductName}";
        }
    }
}
