/*
 * Saves profile role lists through ProfileRolesListSubsetStorage. The storage sits over an
 * in-memory subset storage and a role manager that records every call. Per-profile permissions are
 * set only for profiles that are new or whose ChangeTrackingValue differs from the stored one.
 * Global permissions receive every saved profile in a single call per save. The roles themselves
 * are stored even when setting the permissions throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.ActiveDirectoryConfigurationStorage;
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Common.Logging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Saving the profiles' roles: the directory permissions of each new or changed profile are set again, those of
    /// unchanged profiles are left, the global permissions always follow all profiles; the roles are saved whatever
    /// the permissions do.
    /// </summary>
    public sealed class ProfileRolesStorageTests
    {
        private readonly ISubsetTypeManager _typeManager = new SubsetTypeManager();
        private readonly MemoryStorage _stored = new MemoryStorage();
        private readonly RecordingRoleManager _roleManager = new RecordingRoleManager();

        [Fact]
        public void OnlyNewOrChangedProfilesGetTheirPermissionsSetAndTheGlobalOnesFollowAll()
        {
            var unchanged = Guid.NewGuid();
            _stored.Subset = Roles(Profile("Berlin", unchanged), Profile("Paris", Guid.NewGuid()));
            var storage = new ProfileRolesListSubsetStorage(_stored, _roleManager, new NullLogger());

            // Berlin keeps its stored name and ChangeTrackingValue and is left alone. Paris has a
            // new value and Rome is not stored, so both get their permissions set.
            var saved = Roles(Profile("Berlin", unchanged), Profile("Paris", Guid.NewGuid()), Profile("Rome", Guid.NewGuid()));
            storage.Save(saved);

            // The saved object itself is stored. Both recorded lists follow the order of the saved
            // profiles.
            Assert.Same(saved, _stored.Subset);
            Assert.Equal(new[] { "Paris", "Rome" }, _roleManager.ProfilesSet.Select(profile => profile.ProfileName).ToArray());
            // Single() shows that the global permissions were set once, with all three profiles.
            Assert.Equal(new[] { "Berlin", "Paris", "Rome" }, _roleManager.GlobalSet.Single().Select(profile => profile.ProfileName).ToArray());
        }

        [Fact]
        public void WithNothingStoredEveryProfileGetsItsPermissions()
        {
            // MemoryStorage starts with no subset, so Load reports SubsetIsUnavailable and every
            // profile counts as new.
            var storage = new ProfileRolesListSubsetStorage(_stored, _roleManager, new NullLogger());

            storage.Save(Roles(Profile("Berlin", Guid.NewGuid()), Profile("Paris", Guid.NewGuid())));

            Assert.Equal(new[] { "Berlin", "Paris" }, _roleManager.ProfilesSet.Select(profile => profile.ProfileName).ToArray());
        }

        [Fact]
        public void ThePermissionsFailingLeaveTheRolesSaved()
        {
            // Fail makes every per-profile call throw. Save still stores the subset and does not
            // throw, because the test runs on to its assertion.
            _roleManager.Fail = true;
            var storage = new ProfileRolesListSubsetStorage(_stored, _roleManager, new NullLogger());
            var saved = Roles(Profile("Berlin", Guid.NewGuid()));

            storage.Save(saved);

            Assert.Same(saved, _stored.Subset);
        }

        /// <summary>
        /// Profiles are added in the order given, which the order assertions rely on.
        /// </summary>
        private IProfilesRolesListSubset Roles(params IProfileRolesSettings[] profiles)
        {
            var subset = _typeManager.CreateObject<IProfilesRolesListSubset>();
            foreach (var profile in profiles)
            {
                subset.Profiles.Add(profile);
            }

            return subset;
        }

        private IProfileRolesSettings Profile(string name, Guid changeTrackingValue)
        {
            var profile = _typeManager.CreateObject<IProfileRolesSettings>();
            profile.ProfileName = name;
            profile.ChangeTrackingValue = changeTrackingValue;
            return profile;
        }

        private sealed class MemoryStorage : ISubsetStorage
        {
            public object Subset { get; set; }

            public Type SettingsType => typeof(IProfilesRolesListSubset);

            /// <summary>
            /// A null Subset maps to SubsetIsUnavailable; otherwise the held object is returned.
            /// Save replaces the object.
            /// </summary>
            public SubsetLoadingResult Load() => Subset == null ? SubsetLoadingResult.SubsetIsUnavailable : new SubsetLoadingResult(Subset);

            public void Save(object settings) => Subset = settings;
        }

        private sealed class RecordingRoleManager : IProfilesRoleManager
        {
            public bool Fail { get; set; }

            public List<IProfileRolesSettings> ProfilesSet { get; } = new List<IProfileRolesSettings>();

            /// <summary>
            /// One array per call, so the number of items equals the number of global calls.
            /// </summary>
            public List<IProfileRolesSettings[]> GlobalSet { get; } = new List<IProfileRolesSettings[]>();

            public void SetProfileAccessPermissionsWithMissingObjectsInitialization(IProfileRolesSettings profileRolesSettings)
            {
                if (Fail)
                {
                    throw new InvalidOperationException("The directory refused the permissions.");
                }

                ProfilesSet.Add(profileRolesSettings);
            }

            public void SetGlobalAccessPermissions(IProfileRolesSettings[] profileRolesList) => GlobalSet.Add(profileRolesList);
        }

        private sealed class NullLogger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
