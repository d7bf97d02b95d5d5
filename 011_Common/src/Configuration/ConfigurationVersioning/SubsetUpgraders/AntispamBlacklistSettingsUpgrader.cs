namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders
{
    using System;
    using System.Linq;

    using global::Configuration.SecurityForExchange.Antispam.Engine;
    using global::Enterprise.Common;
    using global::Enterprise.Common.Collections;
    using global::Enterprise.Common.Localizing;
    using global::Enterprise.Configuration;

    /// <summary>
    /// The upgrader for <see cref="IAntispamBlacklistSettings"/> subset.
    /// </summary>
    public class AntispamBlacklistSettingsUpgrader : ISubsetUpgrader
    {
        /// <summary>
        /// The resource provider.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;

        /// <summary>
        /// The upgrader.
        /// </summary>
        private readonly SubsetUpgraderTools _upgrader;

        /// <summary>
        /// The object creator.
        /// </summary>
        private readonly IObjectCreator _objectCreator;

        /// <summary>
        /// The time provider.
        /// </summary>
        private readonly ICurrentTimeProvider _timeProvider;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AntispamBlacklistSettingsUpgrader"/> class.
        /// </summary>
        /// <param name="resourceProvider">The resource provider.</param>
        /// <param name="upgrader">The upgrader.</param>
        /// <param name="objectCreator">The object creator.</param>
        /// <param name="timeProvider">The time provider.</param>
        public AntispamBlacklistSettingsUpgrader(
            IResourceProvider resourceProvider,
            SubsetUpgraderTools upgrader,
            IObjectCreator objectCreator,
            ICurrentTimeProvider timeProvider)
        {
            this._resourceProvider = resourceProvider;
            this._upgrader = upgrader;
            this._objectCreator = objectCreator;
            this._timeProvider = timeProvider;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the destination subsets.
        /// </summary>
        public Type[] DestinationSubsets
        {
            get
            {
                // A new array is returned on every read, so callers cannot change the upgrader's
                // declared destinations.
                return new[] 
                { 
                    typeof(IAntispamBlacklistSettings) 
                };
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Upgrades the subset.
        /// </summary>
        /// <param name="configurationUpgrader">
        /// The configuration upgrader.
        /// </param>
        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            // One time value is taken before both passes, so every carried-over item gets the same
            // modification time.
            var utcTime = this._timeProvider.GetCurrentUtcTime();

            // The email pass replaces the whole item list, which clears any content already in the
            // new subset; it must run before the IP pass, which only appends.
            this._upgrader.UpgradeSubsetIfNecessary<IAntispamEmailBlacklistSettings, IAntispamBlacklistSettings>(
                (source, target) => target.Items.ReplaceContentWithRange(source.List.Select(
                    email => this.CreateAntispamBlacklistItem(email.Item, AntispamBlacklistItemType.Email, utcTime))),
                configurationUpgrader);

            // The IP pass appends to the list saved by the email pass. If the email source was
            // default and skipped, the IP entries are added to whatever the new subset already
            // held.
            this._upgrader.UpgradeSubsetIfNecessary<IAntispamIpBlacklistSettings, IAntispamBlacklistSettings>(
                (source, target) => target.Items.AddRange(source.List.Select(
                    ipAddress => this.CreateAntispamBlacklistItem(ipAddress.Item, AntispamBlacklistItemType.Address, utcTime))),
                configurationUpgrader);
        }

        #endregion

        /// <summary>
        /// Creates the blacklist item.
        /// </summary>
        /// <param name="itemValue">The item value.</param>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="currentDateTime">The current date time.</param>
        /// <returns>
        /// The result item.
        /// </returns>
        private IAntispamBlacklistItem CreateAntispamBlacklistItem(string itemValue, AntispamBlacklistItemType itemType, DateTime currentDateTime)
        {
            var item = this._objectCreator.CreateObject<IAntispamBlacklistItem>();

            // Each item gets a fresh unique id, so rerunning the copy would produce items that
            // differ from any earlier copy only by id and time.
            item.Id = Guid.NewGuid().ToString();
            item.ItemType = itemType;
            item.ItemValue = itemValue;
            item.ModificationDateTimeUtc = currentDateTime;
            // The modifier is a localized upgrade note rather than a real user, marking the entry
            // as migrated.
            item.ModifiedByUser = this._resourceProvider.GetString_UserUpgradeNote_ForBlackAndWhiteLists();

            return item;
        }
    }
}
