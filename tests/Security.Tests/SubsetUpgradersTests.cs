/*
 * Runs the real upgraders from SubsetUpgradersCreator through ConfigurationUpgrader. Earlier
 * subsets are stored into _previous, and upgraded ones are read from _current, whose Saved list
 * also shows everything written. Descriptions marks every subset as stored in the profile area.
 * Each test stores the earlier subsets it needs, calls Upgrade and loads the results. Localized
 * text comes from TestStrings with a "note:" prefix, so an expected string is "note:" plus the
 * resource key. The clock is fixed to Now, and Serializer writes whole subsets so that values can
 * be compared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.Configuration.ConfigurationVersioning;
using Common.Configuration.SubsetsInformation.Traits;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antispam.Engine;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.ExchangeAuthentication;
using Configuration.SecurityForExchange.Notifications;
using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.ClientHolder.Interfaces;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Configuration.SubsetTraits;
using Xunit;
using static Security.Tests.UpgradeTestSubsets;

namespace Security.Tests
{
    /// <summary>
    /// The product's subset upgraders (those that <see cref="SubsetUpgradersCreator"/> lists) as the configuration
    /// upgrade runs them from a profile area of 9.6: the antispam lists merged into the block and allow lists, the
    /// credentials split into login and password, the subject prefixes and the notifications carried over.
    /// </summary>
    public sealed class SubsetUpgradersTests
    {
        /// <summary>
        /// A fixed time lets the upgraded items' modification times be compared exactly.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);

        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();
        private readonly Defaults _defaults;
        private readonly Subsets _previous;
        private readonly Manager _current;

        public SubsetUpgradersTests()
        {
            // _previous and _current share one Defaults, so "holding its default" means the same
            // thing on both sides.
            _defaults = new Defaults(_typeManager);
            _previous = new Subsets(_defaults);
            _current = new Manager(_defaults);
            // Only the profile version is below the 9.7 target passed in Upgrade; the clustered,
            // global and security officers versions already match it.
            _previous.Store<IProductVersionSubsetProfile>(subset => subset.ProductVersion = "9.6");
            _previous.Store<IProductVersionSubsetClustered>(subset => subset.ProductVersion = "9.7");
            _previous.Store<IProductVersionSubsetGlobal>(subset => subset.ProductVersion = "9.7");
            _previous.Store<IProductVersionSubsetSecurityOfficers>(subset => subset.ProductVersion = "9.7");
        }

        [Fact]
        public void TheBlocklistTakesTheEarlierAddressesThenTheIpAddressesAsItemsOfTheUpgradeAtOneTime()
        {
            // Fill turns each string into a list item, in the given order.
            _previous.Store<IAntispamEmailBlacklistSettings>(subset => Fill(subset.List, "spam@example.com", "junk@example.com"));
            _previous.Store<IAntispamIpBlacklistSettings>(subset => Fill(subset.List, "10.1.1.1"));

            Upgrade();

            var items = _current.Load<IAntispamBlacklistSettings>().Items;
            // The email entries keep their stored order and come before the IP entry; their types
            // are Email and Address.
            Assert.Equal(new[] { "Email spam@example.com", "Email junk@example.com", "Address 10.1.1.1" }, items.Select(item => item.ItemType + " " + item.ItemValue));
            // Every item carries the fixed clock time and the same upgrade note key, which comes
            // through TestStrings with its prefix.
            Assert.All(items, item => Assert.Equal(Now, item.ModificationDateTimeUtc));
            Assert.All(items, item => Assert.Equal("note:UserUpgradeNote_ForBlackAndWhiteLists", item.ModifiedByUser));
            // Three distinct Ids, so each new item gets its own identifier.
            Assert.Equal(3, items.Select(item => item.Id).Distinct().Count());
        }

        [Fact]
        public void AnEarlierBlocklistOfDefaultsIsNotCarriedOverAndTheIpAddressesAreAddedAlone()
        {
            // No email blocklist is stored, so the earlier email list still holds its defaults and
            // only the IP entry comes through.
            _previous.Store<IAntispamIpBlacklistSettings>(subset => Fill(subset.List, "10.1.1.1"));

            Upgrade();

            var item = Assert.Single(_current.Load<IAntispamBlacklistSettings>().Items);
            Assert.Equal(AntispamBlacklistItemType.Address, item.ItemType);
        }

        [Fact]
        public void TheAllowListTakesIpAddressesAndSendersAsSenderItemsAndReceiverExclusionsByTheirDirectoryObject()
        {
            var group = Guid.NewGuid();
            var user = Guid.NewGuid();
            _previous.Store<IAntispamIpWhitelistSettings>(subset => Fill(subset.List, "192.168.0.1"));
            _previous.Store<IAntispamEmailWhitelistSettings>(subset => Fill(subset.List, "partner@example.com"));
            // Exclusions have three forms: a group by GUID marked as a container, a user by GUID,
            // and an entry with Guid.Empty that keeps only its raw text.
            _previous.Store<IAntispamUserScanExclusions3>(subset =>
            {
                subset.List.Add(Exclusion(group, true, "Sales"));
                subset.List.Add(Exclusion(user, false, "Ann"));
                subset.List.Add(Exclusion(Guid.Empty, false, "outside@example.com"));
            });

            Upgrade();

            var items = _current.Load<IAntispamWhitelistSettings>().Items;
            // Trace: the IP comes first as a sender. Then the exclusions come in stored order as
            // receivers: a container GUID becomes AntivirusAdContainer, a plain GUID becomes
            // AntivirusAdObject, and Guid.Empty becomes an EmailAddress with the raw value. The
            // allowed email comes last, as a sender.
            Assert.Equal(
                new[]
                {
                    "AntivirusInternalIp 192.168.0.1 sender",
                    "AntivirusAdContainer " + group + " receiver",
                    "AntivirusAdObject " + user + " receiver",
                    "EmailAddress outside@example.com receiver",
                    "EmailAddress partner@example.com sender",
                },
                items.Select(item => item.ItemType + " " + item.ItemValue + (item.IsSender ? " sender" : " receiver")));
            // The allow list items carry the same upgrade note as the blocklist items.
            Assert.All(items, item => Assert.Equal("note:UserUpgradeNote_ForBlackAndWhiteLists", item.ModifiedByUser));
        }

        [Fact]
        public void ExchangeAndProxyCredentialsAreSplitIntoTheirLoginAndPasswordSubsets()
        {
            // The verbatim string keeps the backslash between domain and account as one character.
            _previous.Store<IExchangeAuthenticationSettings>(subset => { subset.Login = @"corp\svc"; subset.Password = "secret"; });
            _previous.Store<IProxyAuthenticationSettings>(subset => { subset.Login = "proxyuser"; subset.Password = "proxypass"; });

            Upgrade();

            Assert.Equal(@"corp\svc", _current.Load<IExchangeAuthenticationLoginSubset>().Value);
            Assert.Equal("secret", _current.Load<IExchangeAuthenticationPasswordSubset>().Value);
            Assert.Equal("proxyuser", _current.Load<IProxyAuthenticationLoginSubset>().Value);
            Assert.Equal("proxypass", _current.Load<IProxyAuthenticationPasswordSubset>().Value);
        }

        [Fact]
        public void TheSubjectPrefixesAreCarriedOverAndTheExternalInfectedPrefixIsStoredSwitchedOff()
        {
            // InfectedForExternal has no earlier value; only Infected and Protected are set.
            _previous.Store<ITransportAntivirusActionSubjectPrefixSubset>(subset =>
            {
                subset.Infected.AddSubjectPrefix = true;
                subset.Infected.SubjectPrefix = "[VIRUS]";
                subset.Protected.SubjectPrefix = "[LOCKED]";
            });

            Upgrade();

            var upgraded = _current.Load<ITransportAntivirusActionSubjectPrefixSubset2>();
            Assert.True(upgraded.Infected.AddSubjectPrefix);
            Assert.Equal("[VIRUS]", upgraded.Infected.SubjectPrefix);
            Assert.Equal("[LOCKED]", upgraded.Protected.SubjectPrefix);
            // The external infected prefix is created switched off, with the localized
            // clean-prefix text, whatever the earlier subset held.
            Assert.False(upgraded.InfectedForExternal.AddSubjectPrefix);
            Assert.Equal("note:Antivirus_Infected_CleanSubjectPrefix", upgraded.InfectedForExternal.SubjectPrefix);
        }

        [Fact]
        public void NotificationsAreCarriedOverWithTheBasesRecipientsAndSentToInternalUsersOnly()
        {
            _previous.Store<INotificationListSubset2>(subset =>
            {
                // DoSaveToEventLog is set to true here, yet must be false after the upgrade, so
                // that flag is not carried over.
                subset.BasesNotificationsSettings.DoSendToAdministrator = true;
                subset.BasesNotificationsSettings.DoSendToAdditionalAddresses = true;
                subset.BasesNotificationsSettings.AdditionalAddresses = "ops@example.com";
                subset.BasesNotificationsSettings.DoSaveToEventLog = true;
                subset.LicenseNotificationsSettings.ExpirationDays = 14;
            });

            Upgrade();

            var upgraded = _current.Load<INotificationListSubset3>();
            // The upgrade sets SendNotificationsToInternalUsersOnly to true even though the
            // earlier subset has no such property.
            Assert.True(upgraded.SendNotificationsToInternalUsersOnly);
            Assert.True(upgraded.BasesNotificationsSettings.DoSendToAdministrator);
            Assert.Equal("ops@example.com", upgraded.BasesNotificationsSettings.AdditionalAddresses);
            Assert.False(upgraded.BasesNotificationsSettings.DoSaveToEventLog);
            Assert.Equal(14, upgraded.LicenseNotificationsSettings.ExpirationDays);
        }

        [Fact]
        public void TheUpgradersTouchNothingWhenTheEarlierSubsetsHoldTheirDefaults()
        {
            // Only the constructor's version subsets are stored, so the upgraders see nothing but
            // defaults.
            Upgrade();

            // Subsets whose interfaces start with IProductVersionSubset are left out of the check,
            // so only writes by the upgraders count.
            Assert.Empty(_current.Saved.Where(subset => !subset.GetType().GetInterfaces().Any(type => type.Name.StartsWith("IProductVersionSubset"))));
        }

        private void Upgrade()
        {
            // The same Serializer instance type is given both to the upgrader tools and to the
            // upgrade parameters.
            var tools = new SubsetUpgraderTools(new Serializer(), _defaults, new Logger());
            // TestStrings and FixedClock decide the note texts and timestamps asserted in the
            // tests.
            var upgraders = SubsetUpgradersCreator.CreateSubsetUpgraders(tools, _typeManager, new TestStrings("note:"), new FixedClock(Now));
            // The parameters name 9.7 as the target, with _current to write into and _previous to
            // read from.
            new ConfigurationUpgrader(new ConfigurationUpgraderParameters(
                new Version(9, 7), _current, new Logger(), upgraders, new Descriptions(), _previous, null, new Serializer(), _defaults, false))
                .UpgradeConfiguration();
        }

        private void Fill(IList<IAntispamListItem> list, params string[] values)
        {
            foreach (var value in values)
            {
                // The type manager creates the list item object that the interface needs.
                var item = (IAntispamListItem)_typeManager.CreateObject(typeof(IAntispamListItem));
                item.Item = value;
                list.Add(item);
            }
        }

        private IScanExcludedItem Exclusion(Guid guid, bool isContainer, string raw)
        {
            // IsContainer and ItemGuid together decide the allow-list item type checked above.
            var item = (IScanExcludedItem)_typeManager.CreateObject(typeof(IScanExcludedItem));
            item.ItemGuid = guid;
            item.IsContainer = isContainer;
            item.RawExclusionValue = raw;
            return item;
        }

        /// <summary>Every subset of the test as one stored in the profile area.</summary>
        private sealed class Descriptions : SubsetDescriptionProviderBase
        {
            protected override IEnumerable<SubsetDescription> GetSubsetDescriptions()
            {
                return new[]
                {
                    typeof(IAntispamEmailBlacklistSettings), typeof(IAntispamIpBlacklistSettings), typeof(IAntispamBlacklistSettings),
                    typeof(IAntispamIpWhitelistSettings), typeof(IAntispamEmailWhitelistSettings), typeof(IAntispamUserScanExclusions3),
                    typeof(IAntispamWhitelistSettings), typeof(IExchangeAuthenticationSettings), typeof(IExchangeAuthenticationLoginSubset),
                    typeof(IExchangeAuthenticationPasswordSubset), typeof(IProxyAuthenticationSettings), typeof(IProxyAuthenticationLoginSubset),
                    typeof(IProxyAuthenticationPasswordSubset), typeof(ITransportAntivirusActionSubjectPrefixSubset),
                    typeof(ITransportAntivirusActionSubjectPrefixSubset2), typeof(INotificationListSubset2), typeof(INotificationListSubset3),
                    typeof(Configuration.SecurityForExchange.Dlp.IDlpSpecialReceiversCategoryListSubset),
                    typeof(Configuration.SecurityForExchange.Dlp.IDlpSpecialReceiversCategoryListSubset2),
                }.Select(type => new SubsetDescription(type, new ISubsetTrait[] { new ProfileStoredSubsetTrait() }));
            }
        }

        /// <summary>Writes a subset as its property values, lists and nested subsets included.</summary>
        private sealed class Serializer : IXmlSubsetSerializerProvider, ISubsetSerializer
        {
            /// <summary>
            /// The same instance serves as provider and serializer for every subset type.
            /// </summary>
            public ISubsetSerializer CreateSubsetSerializer(Type subsetType) => this;

            public string SerializeSubset(object subset) => Serialize(subset);

            /// <summary>
            /// The upgrade only ever serializes through this class, so every deserializing member
            /// throws.
            /// </summary>
            public object DeserializeSubset(Type subsetType, string serializedSubset) => throw new NotSupportedException();

            /// <summary>
            /// Works recursively. Null, strings and value types go through Convert.ToString, so
            /// null becomes an empty string. Any other IEnumerable is written as [a,b], and a
            /// subset object as {Name=value;...}.
            /// </summary>
            public string Serialize(object subset)
            {
                if (subset == null || subset is string || subset.GetType().IsValueType)
                {
                    return Convert.ToString(subset);
                }

                var list = subset as IEnumerable;
                if (list != null)
                {
                    return "[" + string.Join(",", list.Cast<object>().Select(Serialize)) + "]";
                }

                var subsetInterface = new SubsetTypeManager().GetImplementedInterface(subset.GetType());
                // Type.GetProperties on an interface leaves out properties of the interfaces it
                // extends, so those are added here; without them, inherited values would drop out
                // of the text.
                var properties = new[] { subsetInterface }.Concat(subsetInterface.GetInterfaces()).SelectMany(type => type.GetProperties());
                return "{" + string.Join(";", properties.Select(property => property.Name + "=" + Serialize(property.GetValue(subset, null)))) + "}";
            }

            public T Deserialize<T>(string serializedSubset) => throw new NotSupportedException();

            public object Deserialize(string serializedSubset) => throw new NotSupportedException();
        }

        private sealed class Logger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
