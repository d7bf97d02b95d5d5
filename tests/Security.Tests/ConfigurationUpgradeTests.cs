using System;
using System.Collections.Generic;
using System.Linq;
using Common.Configuration.ConfigurationVersioning;
using Common.Configuration.SubsetsInformation.Traits;
using Configuration.SecurityForExchange;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.ClientHolder.Interfaces;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;
using Xunit;
using static Security.Tests.UpgradeTestSubsets;

namespace Security.Tests
{
    /// <summary>
    /// The configuration upgrade's version checks: the version stored in each configuration area (profile, cluster,
    /// global, security officers) is compared by major and minor with the product's; an older area runs the upgraders,
    /// carries the version-specific subsets of the outdated areas over and stamps every area with the product version.
    /// </summary>
    public sealed class ConfigurationUpgradeTests
    {
        /// <summary>
        /// Only major and minor are compared, so a stored "9.7" counts as current despite the build
        /// 2 and revision 140, and areas are stamped "9.7" after an upgrade.
        /// </summary>
        private static readonly Version Product = new Version(9, 7, 2, 140);

        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();
        /// <summary>
        /// The previous installation's subsets; the upgrader reads the stored area versions and any
        /// carried-over values from them.
        /// </summary>
        private readonly Subsets _previous;
        /// <summary>
        /// The current configuration; its Saved list is what the tests inspect for carried-over or
        /// upgraded subsets.
        /// </summary>
        private readonly Manager _current;
        /// <summary>
        /// One defaults source shared by both sets, the upgrader and the tools, so "differs from
        /// its default" is judged against the same values everywhere.
        /// </summary>
        private readonly Defaults _defaults;

        public ConfigurationUpgradeTests()
        {
            _defaults = new Defaults(_typeManager);
            _previous = new Subsets(_defaults);
            _current = new Manager(_defaults);
        }

        /// <summary>
        /// These subset interfaces exist only here; Descriptions places each one in an area and
        /// marks the first two as version specific.
        /// </summary>
        public interface IProfileSettings
        {
            string Value { get; set; }
        }

        public interface IGlobalSettings
        {
            string Value { get; set; }
        }

        public interface IOldSettings
        {
            string Value { get; set; }
        }

        public interface INewSettings
        {
            string Value { get; set; }
        }

        [Fact]
        public void NothingIsUpgradedWhenEveryAreaHoldsTheProductsMajorAndMinorVersion()
        {
            // Every area is current, so even a changed profile subset in the previous data is not
            // carried over and no upgrader runs.
            StoreAreaVersions(profile: "9.7", cluster: "9.7", global: "9.7", securityOfficers: "9.7");
            _previous.Store<IProfileSettings>(subset => subset.Value = "previous");
            var upgrader = new RecordingUpgrader();

            CreateUpgrader(upgrader).UpgradeConfiguration();

            Assert.Equal(0, upgrader.Runs);
            Assert.Empty(_current.Saved);
        }

        /// <summary>
        /// Each row makes exactly one area older: the profile or cluster area by one minor step,
        /// the global area by a major step, and the security officers area by storing no version at
        /// all.
        /// </summary>
        [Theory]
        [InlineData("9.6", "9.7", "9.7", "9.7")]
        [InlineData("9.7", "9.6", "9.7", "9.7")]
        [InlineData("9.7", "9.7", "8.9", "9.7")]
        [InlineData("9.7", "9.7", "9.7", "0.0")]
        public void AnyOlderAreaRunsEveryUpgraderAndStampsAllFourAreasWithTheProductsMajorAndMinor(string profile, string cluster, string global, string securityOfficers)
        {
            StoreAreaVersions(profile, cluster, global, securityOfficers);
            var first = new RecordingUpgrader();
            var second = new RecordingUpgrader();

            // Both upgraders run once, so a single outdated area runs the whole list, and all four
            // areas, including the one that had no version, end at "9.7".
            CreateUpgrader(first, second).UpgradeConfiguration();

            Assert.Equal(1, first.Runs);
            Assert.Equal(1, second.Runs);
            Assert.Equal("9.7", _current.Load<IProductVersionSubsetProfile>().ProductVersion);
            Assert.Equal("9.7", _current.Load<IProductVersionSubsetClustered>().ProductVersion);
            Assert.Equal("9.7", _current.Load<IProductVersionSubsetGlobal>().ProductVersion);
            Assert.Equal("9.7", _current.Load<IProductVersionSubsetSecurityOfficers>().ProductVersion);
        }

        [Fact]
        public void VersionSpecificSubsetsAreCarriedOverOnlyFromOutdatedAreasAndOnlyWhenTheyDifferFromTheirDefaults()
        {
            // Only the profile area is outdated, so the profile subset is carried over, while the
            // changed global subset stays behind because its area is current.
            StoreAreaVersions(profile: "9.6", cluster: "9.7", global: "9.7", securityOfficers: "9.7");
            _previous.Store<IProfileSettings>(subset => subset.Value = "kept from 9.6");
            _previous.Store<IGlobalSettings>(subset => subset.Value = "global area is current");

            CreateUpgrader().UpgradeConfiguration();

            Assert.Equal("kept from 9.6", _current.Load<IProfileSettings>().Value);
            Assert.DoesNotContain(_current.Saved, subset => subset is IGlobalSettings);

            // A second run uses fresh sets in which the profile subset was never stored. It still
            // holds its default, so it is not copied even though its area is outdated.
            var secondRun = new Manager(_defaults);
            var previousDefaults = new Subsets(_defaults);
            StoreAreaVersions(previousDefaults, "9.6", "9.7", "9.7", "9.7");
            CreateUpgrader(secondRun, previousDefaults).UpgradeConfiguration();
            Assert.DoesNotContain(secondRun.Saved, subset => subset is IProfileSettings);
        }

        [Fact]
        public void ASubsetUpgraderCopiesAnOutdatedSubsetFromItsPreviousFormUnlessThatHoldsItsDefaults()
        {
            StoreAreaVersions(profile: "9.6", cluster: "9.7", global: "9.7", securityOfficers: "9.7");
            _previous.Store<IOldSettings>(subset => subset.Value = "from the old form");

            // The copier reads IOldSettings and writes INewSettings, both stored in the profile
            // area, which is the outdated one here.
            CreateUpgrader(new CopyingUpgrader(CreateTools())).UpgradeConfiguration();

            var upgraded = Assert.Single(_current.Saved.OfType<INewSettings>());
            Assert.Equal("from the old form", upgraded.Value);
            // The saved subset carries this login in its audit data, which the upgrader tools set
            // when they write it.
            Assert.Equal("UpgradeFromPreviousVersion", ((IAuditDataHolder)upgraded).AuditDataUserLogin);

            var withDefaults = new Manager(_defaults);
            var previousDefaults = new Subsets(_defaults);
            StoreAreaVersions(previousDefaults, "9.6", "9.7", "9.7", "9.7");
            // The old form was left at its defaults this time, so nothing is written for the new
            // form.
            CreateUpgrader(withDefaults, previousDefaults, false, new CopyingUpgrader(CreateTools())).UpgradeConfiguration();
            Assert.DoesNotContain(withDefaults.Saved, subset => subset is INewSettings);
        }

        [Fact]
        public void ASubsetUpgraderLeavesASubsetOfACurrentAreaAlone()
        {
            // Only the global area is outdated, while both of the copier's subsets live in the
            // profile area, so no copy is made.
            StoreAreaVersions(profile: "9.7", cluster: "9.7", global: "9.6", securityOfficers: "9.7");
            _previous.Store<IOldSettings>(subset => subset.Value = "from the old form");

            CreateUpgrader(new CopyingUpgrader(CreateTools())).UpgradeConfiguration();

            Assert.DoesNotContain(_current.Saved, subset => subset is INewSettings);
        }

        [Fact]
        public void AtTheProductsVersionTheLastInstallationsDataRunsOnlyUpgradersWhoseDestinationsStillHoldTheirDefaults()
        {
            StoreAreaVersions(profile: "9.7", cluster: "9.7", global: "9.7", securityOfficers: "9.7");
            // Stored in the current configuration rather than the previous one, so the global
            // settings there no longer hold their defaults.
            _current.Store<IGlobalSettings>(subset => subset.Value = "set by an administrator");
            var toDefaultDestination = new RecordingUpgrader(typeof(IProfileSettings));
            var toChangedDestination = new RecordingUpgrader(typeof(IGlobalSettings));

            // With the last-installation flag set and every area at the product version, only the
            // upgrader whose destination still holds its defaults runs.
            CreateUpgrader(_current, _previous, true, toDefaultDestination, toChangedDestination).UpgradeConfiguration();

            Assert.Equal(1, toDefaultDestination.Runs);
            Assert.Equal(0, toChangedDestination.Runs);
        }

        private void StoreAreaVersions(string profile, string cluster, string global, string securityOfficers)
        {
            StoreAreaVersions(_previous, profile, cluster, global, securityOfficers);
        }

        /// <summary>
        /// Writes the four area versions into the given set. "0.0" for security officers stores no
        /// version subset for that area, and the upgrade treats such an area as outdated.
        /// </summary>
        private static void StoreAreaVersions(Subsets previous, string profile, string cluster, string global, string securityOfficers)
        {
            previous.Store<IProductVersionSubsetProfile>(subset => subset.ProductVersion = profile);
            previous.Store<IProductVersionSubsetClustered>(subset => subset.ProductVersion = cluster);
            previous.Store<IProductVersionSubsetGlobal>(subset => subset.ProductVersion = global);
            if (securityOfficers != "0.0")
            {
                previous.Store<IProductVersionSubsetSecurityOfficers>(subset => subset.ProductVersion = securityOfficers);
            }
        }

        private ConfigurationUpgrader CreateUpgrader(params ISubsetUpgrader[] upgraders)
        {
            return CreateUpgrader(_current, _previous, false, upgraders);
        }

        /// <summary>
        /// Builds the upgrader on the given current and previous sets; only the last-installation
        /// test sets useLastInstallationData to true.
        /// </summary>
        private ConfigurationUpgrader CreateUpgrader(Manager current, Subsets previous, bool useLastInstallationData = false, params ISubsetUpgrader[] upgraders)
        {
            return new ConfigurationUpgrader(new ConfigurationUpgraderParameters(
                Product, current, new Logger(), upgraders, new Descriptions(), previous, null, new Serializer(), _defaults, useLastInstallationData));
        }

        private SubsetUpgraderTools CreateTools()
        {
            return new SubsetUpgraderTools(new Serializer(), _defaults, new Logger());
        }

        private sealed class Descriptions : SubsetDescriptionProviderBase
        {
            protected override IEnumerable<SubsetDescription> GetSubsetDescriptions()
            {
                // One trait array shared by the two version-specific descriptions; the old and new
                // forms are described without it.
                ISubsetTrait[] versionSpecific = { new ProductVersionSpecificSubsetTrait(true) };
                return new[]
                {
                    new SubsetDescription(typeof(IProfileSettings), new ISubsetTrait[] { new ProfileStoredSubsetTrait() }, versionSpecific),
                    new SubsetDescription(typeof(IGlobalSettings), new ISubsetTrait[] { new GlobalSubsetTrait() }, versionSpecific),
                    new SubsetDescription(typeof(IOldSettings), new ISubsetTrait[] { new ProfileStoredSubsetTrait() }),
                    new SubsetDescription(typeof(INewSettings), new ISubsetTrait[] { new ProfileStoredSubsetTrait() }),
                };
            }
        }

        /// <summary>Copies the old form's value into the new form through the upgrader tools.</summary>
        private sealed class CopyingUpgrader : ISubsetUpgrader
        {
            private readonly SubsetUpgraderTools _tools;

            public CopyingUpgrader(SubsetUpgraderTools tools)
            {
                _tools = tools;
            }

            /// <summary>
            /// The tool-based copy writes only the new form, so that is the single destination
            /// listed.
            /// </summary>
            public Type[] DestinationSubsets => new[] { typeof(INewSettings) };

            public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
            {
                // The tools decide whether to copy; per these tests, only when the outdated area
                // holds the old form and the old form differs from its defaults.
                _tools.UpgradeSubsetIfNecessary<IOldSettings, INewSettings>((source, target) => target.Value = source.Value, configurationUpgrader);
            }
        }

        private sealed class RecordingUpgrader : ISubsetUpgrader
        {
            /// <summary>
            /// Destinations come from the arguments; with none the list is empty.
            /// </summary>
            public RecordingUpgrader(params Type[] destinationSubsets)
            {
                DestinationSubsets = destinationSubsets;
            }

            public int Runs { get; private set; }

            public Type[] DestinationSubsets { get; }

            /// <summary>
            /// Only counts its runs and writes no subset.
            /// </summary>
            public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader) => Runs++;
        }

        /// <summary>Writes a subset as its interface's property values.</summary>
        private sealed class Serializer : IXmlSubsetSerializerProvider
        {
            /// <summary>
            /// A new serializer for each type; only its Serialize is implemented, and every other
            /// member throws NotSupportedException.
            /// </summary>
            public ISubsetSerializer CreateSubsetSerializer(Type subsetType) => new TypeSerializer(subsetType);

            public string SerializeSubset(object subset) => throw new NotSupportedException();

            public object DeserializeSubset(Type subsetType, string serializedSubset) => throw new NotSupportedException();

            private sealed class TypeSerializer : ISubsetSerializer
            {
                private readonly Type _subsetType;

                public TypeSerializer(Type subsetType)
                {
                    _subsetType = subsetType;
                }

                public string Serialize(object subset)
                {
                    // Properties are read from the interface, not the runtime class, so an
                    // IOldSettings holding "a" becomes "Value=a", and several properties are
                    // joined with semicolons.
                    return string.Join(";", _subsetType.GetProperties().Select(property => property.Name + "=" + property.GetValue(subset, null)));
                }

                public T Deserialize<T>(string serializedSubset) => throw new NotSupportedException();

                public object Deserialize(string serializedSubset) => throw new NotSupportedException();
            }
        }

        private sealed class Logger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
