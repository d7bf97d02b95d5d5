/*
 * Builds the single antispam whitelist from three older subsets: the IP whitelist, the sender
 * e-mail whitelist and the per-user scan exclusions. UpgradeSubset reads the clock once, then runs
 * three private steps in order (IP, receivers, senders). Each step hands SubsetUpgraderTools a
 * lambda that receives one old subset and the IAntispamWhitelistSettings target and appends
 * converted entries to target.Items. Every entry is built by CreateAntispamWhitelistItem, so
 * entries from one run share the same modification time and upgrade note and differ only in value,
 * type, sender flag and Id.
 */
using System;
using System.Linq;
using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antispam.Engine;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders
{
    public class AntispamWhitelistSettingsUpgrader : ISubsetUpgrader
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly SubsetUpgraderTools _upgrader;
        private readonly IObjectCreator _objectCreator;
        private readonly Enterprise.Common.ICurrentTimeProvider _timeProvider;

        public AntispamWhitelistSettingsUpgrader(IResourceProvider resourceProvider, SubsetUpgraderTools upgrader, IObjectCreator objectCreator, Enterprise.Common.ICurrentTimeProvider timeProvider)
        {
            _resourceProvider = resourceProvider;
            _upgrader = upgrader;
            _objectCreator = objectCreator;
            _timeProvider = timeProvider;
        }

        /// <summary>
        /// Only the merged whitelist is listed as a destination, although three source subsets feed
        /// it.
        /// </summary>
        public Type[] DestinationSubsets
        {
            get { return new[] { typeof(IAntispamWhitelistSettings) }; }
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            // Read once so that entries from all three sources carry the same timestamp instead of
            // slightly different ones.
            var currentTime = _timeProvider.GetCurrentUtcTime();
            UpgradeIpWhitelist(configurationUpgrader, currentTime);
            UpgradeReceiversWhitelist(configurationUpgrader, currentTime);
            UpgradeSendersWhitelist(configurationUpgrader, currentTime);
        }

        private void UpgradeIpWhitelist(ConfigurationUpgrader configurationUpgrader, DateTime utcTime)
        {
            _upgrader.UpgradeSubsetIfNecessary<IAntispamIpWhitelistSettings, IAntispamWhitelistSettings>(
                (source, target) =>
                {
                    // Each IP string becomes a sender-side entry of type AntivirusInternalIp; an
                    // empty source list adds nothing.
                    target.Items.AddRange(source.List.Select(ip => CreateAntispamWhitelistItem(ip.Item,
                                                                                               AntispamWhitelistItemType.AntivirusInternalIp,
                                                                                               utcTime, true)));
                },
                configurationUpgrader);   
        }

        private void UpgradeSendersWhitelist(ConfigurationUpgrader configurationUpgrader, DateTime utcTime)
        {
            _upgrader.UpgradeSubsetIfNecessary<IAntispamEmailWhitelistSettings, IAntispamWhitelistSettings>(
                (source, target) =>
                {
                    // Sender addresses keep their text unchanged and are flagged as senders.
                    target.Items.AddRange(source.List.Select(item => CreateAntispamWhitelistItem(item.Item, AntispamWhitelistItemType.EmailAddress, utcTime, true)));
                },
                configurationUpgrader);
        }

        private void UpgradeReceiversWhitelist(ConfigurationUpgrader configurationUpgrader, DateTime utcTime)
        {
            _upgrader.UpgradeSubsetIfNecessary<IAntispamUserScanExclusions3, IAntispamWhitelistSettings>(
                (source, target) =>
                {
                    // Receiver exclusions are the only entries written with isSender false.
                    target.Items.AddRange(source.List.Select(item =>
                        { 
                            var itemType = GetCorrectNonIpItemType(item);
                            // Only e-mail entries keep the raw exclusion text. Directory objects
                            // and containers are stored as the ItemGuid string in the default "D"
                            // format, even when RawExclusionValue is set.
                            return CreateAntispamWhitelistItem(itemType == AntispamWhitelistItemType.EmailAddress
                                                                   ? item.RawExclusionValue
                                                                   : item.ItemGuid.ToString(),
                                                               itemType, utcTime, false);
                        }));
                },
                configurationUpgrader);
        }

        /// <summary>
        /// The container flag is checked first, and an empty ItemGuid marks a plain address only
        /// after that. For example, IsContainer true with Guid.Empty still gives
        /// AntivirusAdContainer, while IsContainer false with Guid.Empty gives EmailAddress.
        /// </summary>
        private AntispamWhitelistItemType GetCorrectNonIpItemType(global::Configuration.SecurityForExchange.ScanExcludedItem.IScanExcludedItem item)
        {
            if (item.IsContainer)
            {
                return AntispamWhitelistItemType.AntivirusAdContainer;                
            }
            return item.ItemGuid == Guid.Empty ? AntispamWhitelistItemType.EmailAddress : AntispamWhitelistItemType.AntivirusAdObject;
        }

        /// <summary>
        /// Id is a new GUID string on every call, so converting the same values twice produces
        /// different Ids. ModifiedByUser is filled with the localized upgrade-note string from
        /// IResourceProvider.
        /// </summary>
        private IAntispamWhitelistItem CreateAntispamWhitelistItem(string itemValue,
                                                                  AntispamWhitelistItemType itemType,
                                                                  DateTime utcTime,
                                                                  bool isSender)
        {
            var whilelistItem = _objectCreator.CreateObject<IAntispamWhitelistItem>();
            whilelistItem.Id = Guid.NewGuid().ToString();
            whilelistItem.ModificationDateTimeUtc = utcTime;
            whilelistItem.ItemValue = itemValue;
            whilelistItem.IsSender = isSender;
            whilelistItem.ItemType = itemType;
            whilelistItem.ModifiedByUser = _resourceProvider.GetString_UserUpgradeNote_ForBlackAndWhiteLists();
            return whilelistItem;
        }
    }
}
