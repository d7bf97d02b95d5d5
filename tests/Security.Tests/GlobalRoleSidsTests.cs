/*
 * Checks how GlobalRoleSidProvider turns a user role into the security identifiers that grant it
 * access. A role tied to a directory group resolves its group name through the directory object,
 * which answers only FindGroupSids from its Groups map and records each name it is asked for.
 * Exactly one SID is returned as is. Several SIDs or none give an empty result and one event in
 * the recording logger that names the group. Authenticated users resolve to a well-known SID and
 * profile administrators to nothing, neither with a directory search.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using Common.ActiveDirectoryConfigurationStorage;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The accounts that a role gives access to across all servers: the domain group of the role's well-known name,
    /// none when the name is ambiguous or missing (each logged), Authenticated Users by its well-known SID, and no
    /// global group for a profile's administrators.
    /// </summary>
    public sealed class GlobalRoleSidsTests
    {
        /// <summary>
        /// Two distinct SIDs; a group name that resolves to both is treated as ambiguous.
        /// </summary>
        private static readonly SecurityIdentifier Operators = new SecurityIdentifier("S-1-5-21-1-2-3-1101");
        private static readonly SecurityIdentifier OtherOperators = new SecurityIdentifier("S-1-5-21-1-2-4-1101");

        /// <summary>
        /// Shared by every provider a test creates, so its recorded searches cover them all.
        /// </summary>
        private readonly Directory _directory = new Directory();
        private readonly RecordingLogger _logger = new RecordingLogger();

        [Fact]
        public void ARoleGetsTheSidOfTheOneGroupOfItsName()
        {
            _directory.Groups["Renvilia AV Operators"] = new[] { Operators };

            // One SID for the name gives exactly that SID, and nothing is logged.
            Assert.Equal(new[] { Operators }, Provider().GetSidsForRole(UserRole.AvOperator));
            Assert.Empty(_logger.Events);
        }

        [Fact]
        public void SeveralGroupsOfTheNameGiveNoneAndAConfigurationError()
        {
            _directory.Groups["Renvilia AV Operators"] = new[] { Operators, OtherOperators };

            // Two SIDs for one name give an empty result instead of picking one, plus a single
            // configuration-error event naming the group.
            Assert.Empty(Provider().GetSidsForRole(UserRole.AvOperator));
            var logged = Assert.Single(_logger.Events);
            Assert.Equal(ActiveDirectoryLoggerEventType.ConfigurationError, logged.Value);
            Assert.Contains("Renvilia AV Operators", logged.Key);
        }

        [Fact]
        public void AMissingGroupGivesNoneAndIsLogged()
        {
            // No entry for this group's name, so the lookup returns an empty array, which the
            // provider logs as GroupWasNotFound.
            Assert.Empty(Provider().GetSidsForRole(UserRole.AvSecurityOfficer));
            var logged = Assert.Single(_logger.Events);
            Assert.Equal(ActiveDirectoryLoggerEventType.GroupWasNotFound, logged.Value);
            Assert.Contains("Renvilia AV Security Officers", logged.Key);
        }

        [Fact]
        public void AuthenticatedUsersIsWellKnownAndProfileAdministratorsHaveNoGlobalGroup()
        {
            // Built from the well-known type with no domain SID, so it is the same on every
            // machine.
            Assert.Equal(
                new[] { new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null) },
                Provider().GetSidsForRole(UserRole.AuthenticatedUser));
            Assert.Empty(Provider().GetSidsForRole(UserRole.ProfileAdministrator));
            // Proves both answers come without asking the directory.
            Assert.Empty(_directory.Searched);
        }

        /// <summary>
        /// A new provider on each call, but all of them share this test's directory and logger, so
        /// Searched and Events gather across calls.
        /// </summary>
        private GlobalRoleSidProvider Provider() => new GlobalRoleSidProvider(_directory, ResourceProvider.Default, _logger);

        private sealed class RecordingLogger : IComponentLogger<ActiveDirectoryLoggerEventType>
        {
            public List<KeyValuePair<string, ActiveDirectoryLoggerEventType>> Events { get; } = new List<KeyValuePair<string, ActiveDirectoryLoggerEventType>>();

            /// <summary>
            /// Keeps each message with its event type, in the order written.
            /// </summary>
            public void Write(string eventMessage, ActiveDirectoryLoggerEventType eventType) =>
                Events.Add(new KeyValuePair<string, ActiveDirectoryLoggerEventType>(eventMessage, eventType));

            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }

        private sealed class Directory : IDirectoryEntryFactory
        {
            public Dictionary<string, SecurityIdentifier[]> Groups { get; } = new Dictionary<string, SecurityIdentifier[]>();

            public List<string> Searched { get; } = new List<string>();

            /// <summary>
            /// Records the name before looking it up, so even a name without a group shows up in
            /// Searched.
            /// </summary>
            public SecurityIdentifier[] FindGroupSids(string groupName)
            {
                Searched.Add(groupName);
                SecurityIdentifier[] sids;
                return Groups.TryGetValue(groupName, out sids) ? sids : new SecurityIdentifier[0];
            }

            /// <summary>
            /// Every member but FindGroupSids throws, so any other directory call made by the
            /// provider fails the test.
            /// </summary>
            public IDirectoryEntry CreateDirectoryEntry(string path) => throw new NotSupportedException();

            public bool DoesDirectoryEntryExist(string path) => throw new NotSupportedException();

            public bool Exists(string path) => throw new NotSupportedException();

            public DirectorySearchResults FindByPath(string searchRootPath, string filter, string[] propertiesToLoad) => throw new NotSupportedException();

            public IDirectoryEntry SearchInGlobalCatalogByGuid(Guid objectGuid) => throw new NotSupportedException();

            public bool TryGetObjectBySid(SecurityIdentifier securityIdentifier, out ActiveDirectoryObject activeDirectoryObject) => throw new NotSupportedException();

            public ActiveDirectoryObject GetCurrentComputerFromAd() => throw new NotSupportedException();

            public SecurityIdentifier GetGroupSid(string groupName) => throw new NotSupportedException();

            public IEnumerable<ActiveDirectoryObject> GetGroupsFromAd(string groupName) => throw new NotSupportedException();

            public string GetGroupDistinguishedName(string groupName, IResourceProvider resourceProvider) => throw new NotSupportedException();
        }
    }
}
