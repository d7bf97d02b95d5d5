/*
 * Two groups of tests share this class. The chooser tests build BigListStorageChooser from small
 * fakes: directory availability, a profile status that counts its calls, a cluster type, a server
 * identifier and a product container path. They then read the chosen place back as a string
 * through Choose. The modifier tests run SimpleBigListSubsetStorageModifier over MemoryStorage,
 * which counts its saves. Its defaults hold a single item with the Id "default", and its audit
 * provider always names the same service login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClusterAwareness.Interfaces;
using Common;
using Common.ActiveDirectory;
using Common.ActiveDirectoryConfigurationStorage;
using Common.Configuration;
using Common.Configuration.BigListStorage;
using Configuration.SecurityForExchange.Antispam.Engine;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration;
using Enterprise.Configuration.Loader;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The big lists (the antispam allow and block lists): where the chooser keeps a list (in the directory for a
    /// profile's servers or a single server, locally on Edge, a stub installation, without the directory or on a
    /// cluster), and how the local modifier changes a list: by item Id, a whole load and save each time, starting
    /// from the default list when none is stored, with the acting login in the audit data.
    /// </summary>
    public sealed class BigListStorageTests
    {
        private const string Local = "local";
        private readonly ISubsetTypeManager _typeManager = new SubsetTypeManager();

        /// <summary>
        /// Each row sets one local-only condition: Edge, then a stub installation, then no
        /// directory. Every row expects local storage, and zero profile calls proves these
        /// conditions are checked before the profile is ever asked for.
        /// </summary>
        [Theory]
        [InlineData(true, false, true)]
        [InlineData(false, true, true)]
        [InlineData(false, false, false)]
        public void EdgeStubOrNoDirectoryKeepTheListLocallyWithoutAskingForTheProfile(bool isEdge, bool isStub, bool isDirectoryAvailable)
        {
            var profiles = new ProfileStatus(new ServerProfileStatus("p1", "Profile 1"));
            var chooser = Chooser(profiles, ClusterType.SingleServer, isDirectoryAvailable, isEdge, isStub);

            Assert.Equal(Local, Choose(chooser));
            Assert.Equal(0, profiles.Calls);
        }

        [Theory]
        [InlineData(ClusterType.SingleServer)]
        [InlineData(ClusterType.Clustered)]
        public void AProfilesServerKeepsTheListInTheProfilesContainer(ClusterType clusterType)
        {
            var chooser = Chooser(new ProfileStatus(new ServerProfileStatus("p1", "Profile 1")), clusterType, true, false, false);

            // The expected path runs from the subset's interface name through the profile id and
            // the profiles container to the product container. The clustered row expects the same
            // path, so a profile takes precedence over the cluster type.
            Assert.Equal("CN=IAntispamBlacklistSettings,CN=p1,CN=RENVILIAProfiles,CN=Product", Choose(chooser));
        }

        [Fact]
        public void WithoutAProfileASingleServerKeepsTheListInItsContainerAndAClusterLocally()
        {
            var profiles = new ProfileStatus(ServerProfileStatus.DisabledProfile);

            // With the profile disabled, a single server's list goes under its server identifier
            // in the product container, while a cluster falls back to local storage.
            Assert.Equal("CN=IAntispamBlacklistSettings,CN=server1,CN=Product", Choose(Chooser(profiles, ClusterType.SingleServer, true, false, false)));
            Assert.Equal(Local, Choose(Chooser(profiles, ClusterType.Clustered, true, false, false)));
        }

        [Fact]
        public void ItemsAreUpdatedAndDeletedByIdInPlace()
        {
            var storage = new MemoryStorage(List(Item("1", "a@corp.test"), Item("2", "b@corp.test"), Item("3", "c@corp.test")));
            var modifier = Modifier(storage);

            // The item with the matching Id gets the new value and keeps its place in the list.
            modifier.Update(Item("2", "changed@corp.test"));
            Assert.Equal(new[] { "a@corp.test", "changed@corp.test", "c@corp.test" }, Values(storage));

            // An Id that is not in the list changes nothing and is expected not to throw, since
            // the test goes on after it.
            modifier.Update(Item("9", "unknown@corp.test"));
            Assert.Equal(new[] { "a@corp.test", "changed@corp.test", "c@corp.test" }, Values(storage));

            modifier.Delete("1");
            Assert.Equal(new[] { "2", "3" }, Ids(storage));

            modifier.Add(Item("4", "d@corp.test"));
            modifier.DeleteRange(new[] { "2", "4" });
            Assert.Equal(new[] { "3" }, Ids(storage));

            modifier.ReplaceContent(new[] { Item("5", "e@corp.test"), Item("6", "f@corp.test") }, "CORP\\admin");
            Assert.Equal(new[] { "5", "6" }, Ids(storage));
            // There are six saves, one for each change made above. That count includes the Update
            // with the unknown Id, so a save happens even when nothing changed.
            Assert.Equal(6, storage.Saves);
        }

        [Fact]
        public void AFirstChangeStartsFromTheDefaultListAndEachSaveCarriesTheActingLogin()
        {
            // With nothing stored, Load reports the subset as unavailable, so the modifier has to
            // start from the defaults.
            var storage = new MemoryStorage(null);
            var modifier = Modifier(storage);

            modifier.AddRange(new[] { Item("1", "a@corp.test"), Item("2", "b@corp.test") });
            // The default item comes first, followed by the two added items in the order given.
            Assert.Equal(new[] { "default", "1", "2" }, Ids(storage));
            // No login is passed to AddRange, so the stored list carries the login from
            // ServiceAuditData.
            Assert.Equal("CORP\\service", ((IAuditDataHolder)storage.Stored).AuditDataUserLogin);

            modifier.ReplaceContent(new[] { Item("3", "c@corp.test") }, "CORP\\admin");
            // The login passed to ReplaceContent takes the place of the service login in the audit
            // data.
            Assert.Equal("CORP\\admin", ((IAuditDataHolder)storage.Stored).AuditDataUserLogin);
        }

        [Fact]
        public void AFailedChangeSavesNothing()
        {
            var storage = new MemoryStorage(List(Item("1", "a@corp.test")));
            var modifier = Modifier(storage);

            // The null range is expected to throw before anything is written, so the save count
            // stays at zero.
            Assert.ThrowsAny<Exception>(() => modifier.AddRange(null));

            Assert.Equal(0, storage.Saves);
        }

        private static string Choose(BigListStorageChooser chooser)
        {
            // The first callback stands for local storage and returns "local", and the second
            // returns a directory path's Path string, so every outcome compares as a string.
            return chooser.ChooseStorageForBigListSubset(typeof(IAntispamBlacklistSettings), () => Local, path => path.Path);
        }

        private static BigListStorageChooser Chooser(ProfileStatus profiles, ClusterType clusterType, bool isDirectoryAvailable, bool isEdge, bool isStub)
        {
            // The constructor takes isStub before isEdge, the reverse of this helper's parameter
            // order.
            return new BigListStorageChooser(new Partition(isDirectoryAvailable), profiles, new ClusterStatus(clusterType), new ServerIdentity(), new Paths(), isStub, isEdge);
        }

        private SimpleBigListSubsetStorageModifier<IAntispamBlacklistSettings, IAntispamBlacklistItem> Modifier(MemoryStorage storage)
        {
            return new SimpleBigListSubsetStorageModifier<IAntispamBlacklistSettings, IAntispamBlacklistItem>(
                new StorageFactory(storage), new Defaults(List(Item("default", "default@corp.test"))), new ServiceAuditData(_typeManager));
        }

        private IAntispamBlacklistSettings List(params IAntispamBlacklistItem[] items)
        {
            var list = (IAntispamBlacklistSettings)_typeManager.CreateObject(typeof(IAntispamBlacklistSettings));
            foreach (var item in items)
            {
                list.Items.Add(item);
            }
            return list;
        }

        private IAntispamBlacklistItem Item(string id, string value)
        {
            var item = (IAntispamBlacklistItem)_typeManager.CreateObject(typeof(IAntispamBlacklistItem));
            item.Id = id;
            item.ItemValue = value;
            return item;
        }

        private static string[] Ids(MemoryStorage storage)
        {
            return ((IAntispamBlacklistSettings)storage.Stored).Items.Select(item => item.Id).ToArray();
        }

        private static string[] Values(MemoryStorage storage)
        {
            return ((IAntispamBlacklistSettings)storage.Stored).Items.Select(item => item.ItemValue).ToArray();
        }

        private sealed class MemoryStorage : ISubsetStorage
        {
            public MemoryStorage(object stored)
            {
                Stored = stored;
            }

            public object Stored { get; private set; }

            public int Saves { get; private set; }

            public Type SettingsType => typeof(IAntispamBlacklistSettings);

            public SubsetLoadingResult Load()
            {
                // A null Stored is what makes the modifier fall back to the default list.
                return Stored == null ? SubsetLoadingResult.SubsetIsUnavailable : new SubsetLoadingResult(Stored);
            }

            /// <summary>
            /// Each save replaces the stored object and adds one to the count that the tests assert
            /// on.
            /// </summary>
            public void Save(object settings)
            {
                Stored = settings;
                Saves++;
            }
        }

        private sealed class StorageFactory : ISubsetStorageFactory
        {
            private readonly ISubsetStorage _storage;

            public StorageFactory(ISubsetStorage storage)
            {
                _storage = storage;
            }

            /// <summary>
            /// The same storage serves every settings type, so all the modifier's loads and saves
            /// go through one MemoryStorage.
            /// </summary>
            public ISubsetStorage CreateSubsetStorage(Type settingsType) => _storage;

            public bool CanHandleSubsetType(Type settingsType) => true;
        }

        private sealed class Defaults : ISubsetsProvider
        {
            private readonly object _default;

            public Defaults(object defaultSubset)
            {
                _default = defaultSubset;
            }

            public bool CanHandle(Type input) => true;

            /// <summary>
            /// The same default object comes back for any type that is requested.
            /// </summary>
            public object Handle(Type input) => _default;
        }

        private sealed class ServiceAuditData : AuditDataProviderBase
        {
            public ServiceAuditData(ISubsetTypeManager typeManager)
                : base(typeManager)
            {
            }

            /// <summary>
            /// This fixed login is what the modifier's saves record when the caller passes no
            /// login.
            /// </summary>
            protected override string GetUserName() => "CORP\\service";
        }

        private sealed class Partition : IActiveDirectoryConfigurationPartitionResolver
        {
            public Partition(bool isAvailable)
            {
                IsActiveDirectoryAvailable = isAvailable;
            }

            public string ConfigurationPartition => "CN=Configuration";

            public bool IsActiveDirectoryAvailable { get; }
        }

        private sealed class ProfileStatus : IServerProfileStatusProvider
        {
            private readonly ServerProfileStatus _status;

            public ProfileStatus(ServerProfileStatus status)
            {
                _status = status;
            }

            public int Calls { get; private set; }

            /// <summary>
            /// The call count lets a test prove that the chooser never asked for the profile.
            /// </summary>
            public ServerProfileStatus GetServerProfileStatus()
            {
                Calls++;
                return _status;
            }
        }

        private sealed class ClusterStatus : IExchangeClusterStatusProvider
        {
            private readonly ClusterType _clusterType;

            public ClusterStatus(ClusterType clusterType)
            {
                _clusterType = clusterType;
            }

            public ExchangeClusterStatus GetExchangeClusterStatus() => new ExchangeClusterStatus(_clusterType);
        }

        private sealed class ServerIdentity : IExchangeServerIdentityProvider
        {
            public string ServerIdentifier => "server1";
        }

        private sealed class Paths : IWellKnownActiveDirectoryPathsProvider
        {
            public string ProductContainerPath => "CN=Product";

            /// <summary>
            /// The path is made from the product container plus the sub path elements that the
            /// chooser hands in.
            /// </summary>
            public ProductAdPath GetSubsetContainerPath(IEnumerable<string> subsetContainerSubPathElements)
            {
                return new ProductAdPath(ProductContainerPath, subsetContainerSubPathElements.ToArray());
            }
        }
    }
}
