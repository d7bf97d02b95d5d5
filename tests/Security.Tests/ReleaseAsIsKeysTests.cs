/*
 * Runs ReleaseAsIsKeysInitializer against a configuration manager that serves two subsets from a
 * dictionary and records every Save. The constructor registers an empty public key list and an
 * empty private key, so each test starts with no keys. The PublicKeys and PrivateKey properties
 * read back the same objects, so changes the initializer makes in place are visible to the
 * assertions. The order of Saved shows the order in which the subsets were written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Helpers;
using Configuration.SecurityForExchange.Backup;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The backup release-as-is keys at the service's start: this server's public key entry added when missing (its
    /// id matched in any case), both keys made anew and saved when either is empty, and kept as they are otherwise.
    /// </summary>
    public sealed class ReleaseAsIsKeysTests
    {
        private readonly IObjectCreator _typeManager = new SubsetTypeManager();
        private readonly Manager _manager = new Manager();

        public ReleaseAsIsKeysTests()
        {
            _manager.Subsets[typeof(IBackupReleaseAsIsPublicKeyListSubset)] = _typeManager.CreateObject<IBackupReleaseAsIsPublicKeyListSubset>();
            _manager.Subsets[typeof(IBackupReleaseAsIsPrivateKeySubset)] = _typeManager.CreateObject<IBackupReleaseAsIsPrivateKeySubset>();
        }

        private IBackupReleaseAsIsPublicKeyListSubset PublicKeys => (IBackupReleaseAsIsPublicKeyListSubset)_manager.Subsets[typeof(IBackupReleaseAsIsPublicKeyListSubset)];

        private IBackupReleaseAsIsPrivateKeySubset PrivateKey => (IBackupReleaseAsIsPrivateKeySubset)_manager.Subsets[typeof(IBackupReleaseAsIsPrivateKeySubset)];

        [Fact]
        public void MissingServerEntryIsAddedWithNewKeysAndBothSubsetsAreSaved()
        {
            // Another server's entry must be kept untouched while SERVER1's entry is added.
            AddPublicKey("OTHER", new byte[] { 7 });

            Initialize("SERVER1");

            IBackupReleaseAsIsPublicKey key = PublicKeys.Items.Single(item => item.ServerId == "SERVER1");
            Assert.NotEmpty(key.Key);
            Assert.NotEmpty(PrivateKey.Key);
            Assert.Equal(new byte[] { 7 }, PublicKeys.Items.Single(item => item.ServerId == "OTHER").Key);
            // The public key list is saved first, then the private key.
            Assert.Equal(new object[] { PublicKeys, PrivateKey }, _manager.Saved);
        }

        [Fact]
        public void ExistingKeysAreKeptAndNothingIsSaved()
        {
            // Lower-case "server1" matches "SERVER1", so no entry is added. Both keys are
            // non-empty, so nothing is saved.
            AddPublicKey("server1", new byte[] { 1, 2 });
            PrivateKey.Key.Add(3);

            Initialize("SERVER1");

            Assert.Single(PublicKeys.Items);
            Assert.Equal(new byte[] { 1, 2 }, PublicKeys.Items[0].Key);
            Assert.Equal(new byte[] { 3 }, PrivateKey.Key);
            Assert.Empty(_manager.Saved);
        }

        [Fact]
        public void EitherKeyEmptyMakesBothAnew()
        {
            // The public key is present but the private key is empty, so both are made anew. The
            // public key is replaced inside the existing entry, which leaves one item, and both
            // subsets are saved.
            AddPublicKey("SERVER1", new byte[] { 1, 2 });

            Initialize("SERVER1");

            Assert.Single(PublicKeys.Items);
            Assert.NotEqual(new byte[] { 1, 2 }, PublicKeys.Items[0].Key);
            Assert.NotEmpty(PrivateKey.Key);
            Assert.Equal(2, _manager.Saved.Count);
        }

        private void AddPublicKey(string serverId, byte[] key)
        {
            var item = _typeManager.CreateObject<IBackupReleaseAsIsPublicKey>();
            item.ServerId = serverId;
            foreach (byte value in key)
            {
                item.Key.Add(value);
            }

            PublicKeys.Items.Add(item);
        }

        private void Initialize(string serverId)
        {
            // A new initializer for each call, given the server id it looks for.
            new ReleaseAsIsKeysInitializer(_manager, _typeManager, new Logger(), serverId).Initialize();
        }

        private sealed class Manager : IConfigurationManager
        {
            public readonly Dictionary<Type, object> Subsets = new Dictionary<Type, object>();
            public readonly List<object> Saved = new List<object>();

            /// <summary>
            /// Returns the registered object itself, so the initializer edits what the tests read.
            /// An unregistered type throws KeyNotFoundException.
            /// </summary>
            public object Load(Type subsetInterface) => Subsets[subsetInterface];

            /// <summary>
            /// Only records the subset; the dictionary entry is not replaced.
            /// </summary>
            public void Save(object subset) => Saved.Add(subset);
        }

        private sealed class Logger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
