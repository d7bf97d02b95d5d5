/*
 * Builds a WatchdogWithAdSubsetStorageFactoryResolver from the product's SubsetDescriptionProvider
 * and small test classes. Every storage factory is a separate Factory instance, so Assert.Same
 * shows which one the resolver returned. Four of them are kept in fields: file, registry, global
 * AD and server AD. The other slots get fresh instances that no assertion refers to. AD
 * availability and cluster status are set for each resolver, and SubsetNameGetter is checked on
 * its own.
 */
using System;
using ClusterAwareness.Interfaces;
using Common.ActiveDirectoryConfigurationStorage;
using Common.Configuration;
using Common.Configuration.BigListStorage;
using Common.Configuration.Resolvers;
using Common.Configuration.SubsetsInformation;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.Antivirus;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The storage that the service chooses for a subset type from the subset's traits, and the name a subset is
    /// stored under.
    /// </summary>
    public sealed class SubsetStorageResolutionTests
    {
        /// <summary>
        /// These are the product's descriptions, so the real traits of each subset type decide the
        /// outcome.
        /// </summary>
        private static readonly SubsetDescriptionProvider Descriptions = new SubsetDescriptionProvider();

        private readonly Factory _file = new Factory();
        private readonly Factory _registry = new Factory();
        private readonly Factory _globalInAd = new Factory();
        private readonly Factory _serverInAd = new Factory();

        [Fact]
        public void RegistrySubsetsGoToTheRegistryAndGlobalOnesToAdUnlessAdIsMissing()
        {
            Assert.Same(_registry, CreateResolver(adAvailable: true, clustered: false).Resolve(typeof(IVsapiSubset)));
            Assert.Same(_globalInAd, CreateResolver(adAvailable: true, clustered: false).Resolve(typeof(IProductVersionSubsetGlobal)));
            // The same global subset falls back to the file factory when the partition reports AD
            // as unavailable.
            Assert.Same(_file, CreateResolver(adAvailable: false, clustered: false).Resolve(typeof(IProductVersionSubsetGlobal)));
        }

        [Fact]
        public void ClusteredSubsetsGoToAdOnAClusterAndToFilesOnASingleServer()
        {
            Assert.Same(_serverInAd, CreateResolver(adAvailable: true, clustered: true).Resolve(typeof(IProductVersionSubsetClustered)));
            // On a single server the clustered subset goes to files even though AD is available.
            Assert.Same(_file, CreateResolver(adAvailable: true, clustered: false).Resolve(typeof(IProductVersionSubsetClustered)));
        }

        [Fact]
        public void OnlyVersionSpecificSubsetsAreStoredUnderANameWithTheMajorAndMinorVersion()
        {
            var nameGetter = new SubsetNameGetter(Descriptions, new Version(9, 5, 1, 7));

            Assert.Equal("IDlpDatabaseConfiguration_9.5", nameGetter.GetSubsetName(typeof(IDlpDatabaseConfiguration)));
            Assert.Equal("IProductVersionSubsetGlobal", nameGetter.GetSubsetName(typeof(IProductVersionSubsetGlobal)));
        }

        private ISubsetStorageFactoryResolver CreateResolver(bool adAvailable, bool clustered)
        {
            // Arguments are positional: _file fills the fifth slot and _globalInAd the ninth, and
            // NoProfile reports a disabled profile; every other factory slot gets a fresh
            // instance, so if the resolver chose one of them, Assert.Same would fail.
            var arguments = new SubsetStorageFactoryGlobalResolverArguments(
                new NoProfile(), false, new Partition(adAvailable), type => false, _file, new Factory(), new Factory(), new Factory(),
                _globalInAd, new Factory(), new Factory(), new Factory(), new Factory(), new Factory(), new Factory());
            // The server AD and registry factories go straight to the resolver, not through the
            // global arguments.
            return new WatchdogWithAdSubsetStorageFactoryResolver(
                Descriptions, new Logger(), new ClusterStatus(clustered), _serverInAd, _registry, arguments, new Factory());
        }

        /// <summary>
        /// One class implements every factory interface, so it can fill any slot. It never creates
        /// storage and accepts every type, so only the resolver's choice is tested.
        /// </summary>
        private sealed class Factory : IFileStorageFactory, IRegistryStorageFactory, IOverriddenProfileStorageFactory, IExplicitStorageFactoryProvider,
            IGlobalListFileStorageFactory, IOverriddenFileStorageFactory, IGlobalSubsetsActiveDirectoryStorageFactory, IProfileStorageFactory,
            IGlobalListStorageFactory, IActiveDirectoryIdentifiableConfigurationStorageFactory, ISecurityOfficersStorageFactory,
            IBigListSubsetStorageFactory, IActiveDirectoryStorageFactory
        {
            public ISubsetStorage CreateSubsetStorage(Type settingsType) => null;

            public bool CanHandleSubsetType(Type settingsType) => true;
        }

        private sealed class NoProfile : IServerProfileStatusProvider
        {
            public ServerProfileStatus GetServerProfileStatus() => ServerProfileStatus.DisabledProfile;
        }

        private sealed class Partition : IActiveDirectoryPartitionResolver
        {
            public Partition(bool available)
            {
                IsActiveDirectoryAvailable = available;
            }

            public string ServicesPartition => "CN=Services,CN=Configuration,DC=example,DC=com";

            public bool IsActiveDirectoryAvailable { get; }
        }

        private sealed class ClusterStatus : IExchangeClusterStatusProvider
        {
            private readonly bool _clustered;

            public ClusterStatus(bool clustered)
            {
                _clustered = clustered;
            }

            /// <summary>
            /// The flag maps to Clustered or SingleServer, which decides the clustered-subset case.
            /// </summary>
            public ExchangeClusterStatus GetExchangeClusterStatus() => new ExchangeClusterStatus(_clustered ? ClusterType.Clustered : ClusterType.SingleServer);
        }

        private sealed class Logger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
