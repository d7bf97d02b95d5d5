using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Contains information about license key object
    /// </summary>
    [Serializable]
    public sealed class LicenseKeyInfo
    {
        /// <summary>
        /// Absent license key information.
        /// </summary>
        public static readonly LicenseKeyInfo Absent = new LicenseKeyInfo(LicenseKeyType.Absent, DateTime.MinValue, 0, string.Empty, 0, string.Empty, false, 0, false, DateTime.MinValue, SubscriptionInfo.Absent, false);

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseKeyInfo"/> class.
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
        /// <param name="isNotForResale">Flag indicating that key cannot be resold (PE key attribute bit TSB_NFR)</param>
        public LicenseKeyInfo(LicenseKeyType type, DateTime licenseExpirationDate,
            int daysTillExpirationDate, string owner, int licensesCount, string serialNumber, bool isInstalled, int lifeSpan,
            bool isActivationTicket, DateTime creationDate, SubscriptionInfo subscriptionInfo, bool isNotForResale)
        {
            // Nothing is validated. Absent is built here with MinValue dates, zero counts, empty
            // strings, false flags and SubscriptionInfo.Absent, and its Type is
            // LicenseKeyType.Absent.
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
            // as time passes, so an object kept for days goes stale.
            DaysTillExpirationDate = daysTillExpirationDate;
            // subscriptionInfo is stored as given, so a null argument leaves SubscriptionInfo null
            // and ToString prints it empty.
            SubscriptionInfo = subscriptionInfo;
            IsNotForResale = isNotForResale;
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
        /// Flag indicating that key cannot be resold (PE key attribute bit TSB_NFR)
        /// </summary>
        public bool IsNotForResale { get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // The text includes Owner and SerialNumber, so any log of this object carries those
            // values. Dates use the current culture, and SubscriptionInfo is inlined through its
            // own ToString, which makes a long single line.
            return
                $"LicenseKeyInfo: Type={Type}, Expiration={LicenseExpirationDate}, DaysTillExpiration={DaysTillExpirationDate}, Owner={Owner}, Count={LicensesCount}, Serial={SerialNumber}, IsInstalled={IsInstalled}, LifeSpan={LifeSpan}, IsTicket={IsActivationTicket}, CreationDate={CreationDate}, " +
                $"SubscriptionInfo={SubscriptionInfo}, IsNotForResale={IsNotForResale},IsActivationTicket={IsActivationTicket}";
        }
    }
}
