/*
 * Tests the role-membership check against an in-memory directory and role table, then wrap it in a
 * memoizing decorator whose reset job is fired by hand. The constructor builds a fresh directory
 * for each test: Operators is a group holding Alice and the computer account, while Officer, Alice
 * and Bob are plain accounts. It also maps the roles to SIDs, one of which the directory lacks.
 * Every checker comes from CreateChecker, which hands the same Directory in as both entry factory
 * and group-members provider. The memoization test changes the directory between calls to show
 * that kept answers last until the captured reset job runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Common.ActiveDirectoryConfigurationStorage;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Whether a domain user holds a product role: the role's SIDs are groups whose users hold it, or accounts
    /// that hold it themselves; LocalSystem is taken as this computer's account; the answers are kept until the
    /// periodic reset.
    /// </summary>
    public sealed class UserRoleMembershipTests
    {
        /// <summary>
        /// These SIDs share one domain prefix and differ only in their last part. MissingGroup is
        /// put into a role but never added to the directory.
        /// </summary>
        private static readonly SecurityIdentifier Operators = new SecurityIdentifier("S-1-5-21-1-2-3-1101");
        private static readonly SecurityIdentifier Officer = new SecurityIdentifier("S-1-5-21-1-2-3-1102");
        private static readonly SecurityIdentifier MissingGroup = new SecurityIdentifier("S-1-5-21-1-2-3-1103");
        private static readonly SecurityIdentifier Alice = new SecurityIdentifier("S-1-5-21-1-2-3-2001");
        private static readonly SecurityIdentifier Bob = new SecurityIdentifier("S-1-5-21-1-2-3-2002");
        private static readonly SecurityIdentifier Computer = new SecurityIdentifier("S-1-5-21-1-2-3-3001");
        /// <summary>
        /// Built from the well-known type with no domain, this is the LocalSystem SID that the
        /// checker maps to the computer account.
        /// </summary>
        private static readonly SecurityIdentifier LocalSystem = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);

        /// <summary>
        /// One instance serves both directory interfaces, so objects added here and memberships
        /// changed later are seen by every checker of the test.
        /// </summary>
        private readonly Directory _directory = new Directory();
        private readonly Roles _roles = new Roles();

        public UserRoleMembershipTests()
        {
            // Computer is a member of Operators, so LocalSystem holds AvOperator once it is mapped
            // to Computer.
            _directory.Add(Operators, isGroup: true, members: new[] { Alice, Computer });
            _directory.Add(Officer, isGroup: false);
            _directory.Add(Alice, isGroup: false);
            _directory.Add(Bob, isGroup: false);
            // MissingGroup comes first, so the check must carry on past a SID the directory lacks.
            // ProductAdministrator gets an empty array, so no one holds it.
            _roles.Sids[UserRole.AvOperator] = new[] { MissingGroup, Operators };
            _roles.Sids[UserRole.AvSecurityOfficer] = new[] { Officer };
            _roles.Sids[UserRole.ProductAdministrator] = new SecurityIdentifier[0];
        }

        [Fact]
        public void AUserHoldsARoleThroughAGroupOfItOrAsItsOwnAccount()
        {
            var checker = CreateChecker();

            // The group of a role that is not in the directory is passed over: the next SID of the role decides.
            Assert.True(checker.IsUserMemberOfRole(Alice, UserRole.AvOperator));
            // Bob is in the directory but in no group of AvOperator, so he does not hold it.
            Assert.False(checker.IsUserMemberOfRole(Bob, UserRole.AvOperator));
            // Officer is a non-group account listed directly under the role, so it holds the role
            // as itself.
            Assert.True(checker.IsUserMemberOfRole(Officer, UserRole.AvSecurityOfficer));
            Assert.False(checker.IsUserMemberOfRole(Alice, UserRole.AvSecurityOfficer));
            // An empty SID list gives false rather than an error.
            Assert.False(checker.IsUserMemberOfRole(Alice, UserRole.ProductAdministrator));
        }

        [Fact]
        public void LocalSystemIsCheckedAsThisComputersAccountAndHoldsNoRoleWithoutOne()
        {
            // GetCurrentComputerFromAd returns an object with this SID, so LocalSystem is checked
            // as Computer, which Operators contains.
            _directory.ComputerAccount = Computer;
            Assert.True(CreateChecker().IsUserMemberOfRole(LocalSystem, UserRole.AvOperator));

            // With no computer account the fake throws ActiveDirectoryUserNotFoundException, and
            // the assertion shows the checker answers false instead of letting it out.
            _directory.ComputerAccount = null;
            Assert.False(CreateChecker().IsUserMemberOfRole(LocalSystem, UserRole.AvOperator));
        }

        [Fact]
        public void AnswersAreKeptUntilThePeriodicResetEveryTenMinutes()
        {
            var executer = new ManualDelayedJobExecuter();
            // The decorator registers its reset with this executer, which keeps the job until
            // RunDue instead of running it on a timer.
            var checker = new DomainUserMemberOfUserRoleCheckerMemoizerDecorator(CreateChecker(), executer);

            Assert.False(checker.IsUserMemberOfRole(Bob, UserRole.AvOperator));
            // Bob becomes a member, but the next call still returns the kept false, because
            // answers are kept per user and role.
            _directory.AddMember(Operators, Bob);
            Assert.False(checker.IsUserMemberOfRole(Bob, UserRole.AvOperator));
            // Alice was not asked before, so this answer comes fresh from the directory.
            Assert.True(checker.IsUserMemberOfRole(Alice, UserRole.AvOperator));

            // The decorator asked for a ten-minute delay when it scheduled the reset.
            Assert.Equal(TimeSpan.FromMinutes(10), executer.Delay);
            // Running the job drops the kept answers, so the next check for Bob sees the
            // membership added above.
            executer.RunDue();
            Assert.True(checker.IsUserMemberOfRole(Bob, UserRole.AvOperator));

            // Disposing the decorator cancels its pending job through the handle that
            // AddDelayedJob returned.
            checker.Dispose();
            Assert.True(executer.Canceled);
        }

        private DomainUserMemberOfUserRoleChecker CreateChecker()
        {
            // The directory is passed twice: once as the entry factory and once as the
            // group-members provider.
            return new DomainUserMemberOfUserRoleChecker(_directory, new Logger(), new Resources(), _directory, _roles);
        }

        private sealed class Directory : IDirectoryEntryFactory, IGroupMembersProvider
        {
            /// <summary>
            /// Objects are keyed by SID, while member lists are keyed by the object's GUID, which
            /// is what GetGroupUsers receives.
            /// </summary>
            private readonly Dictionary<SecurityIdentifier, ActiveDirectoryObject> _objects = new Dictionary<SecurityIdentifier, ActiveDirectoryObject>();
            private readonly Dictionary<Guid, List<SecurityIdentifier>> _members = new Dictionary<Guid, List<SecurityIdentifier>>();

            public SecurityIdentifier ComputerAccount { get; set; }

            public void Add(SecurityIdentifier sid, bool isGroup, SecurityIdentifier[] members = null)
            {
                // Each Add draws a fresh GUID, so adding the same SID again replaces the object
                // and starts a new member list under the new GUID.
                var item = new ActiveDirectoryObject(Guid.NewGuid(), sid, isGroup);
                _objects[sid] = item;
                _members[item.ObjectGuid] = (members ?? new SecurityIdentifier[0]).ToList();
            }

            public void AddMember(SecurityIdentifier group, SecurityIdentifier member)
            {
                // Throws KeyNotFoundException if the group was never added.
                _members[_objects[group].ObjectGuid].Add(member);
            }

            public bool TryGetObjectBySid(SecurityIdentifier securityIdentifier, out ActiveDirectoryObject activeDirectoryObject)
            {
                return _objects.TryGetValue(securityIdentifier, out activeDirectoryObject);
            }

            public ActiveDirectoryObject GetCurrentComputerFromAd()
            {
                if (ComputerAccount == null)
                {
                    throw new ActiveDirectoryUserNotFoundException("no computer");
                }

                // A new GUID is made on every call, since only the SID matters to these checks.
                return new ActiveDirectoryObject(Guid.NewGuid(), ComputerAccount, false);
            }

            public IEnumerable<ActiveDirectoryObject> GetGroupUsers(Guid groupGuid)
            {
                // Members come back as non-group objects, so nested groups are not modelled. A
                // GUID that was never added throws.
                return _members[groupGuid].Select(sid => new ActiveDirectoryObject(Guid.NewGuid(), sid, false));
            }

            /// <summary>
            /// The members the tests never reach throw NotSupportedException, so an unexpected call
            /// fails the test.
            /// </summary>
            public IDirectoryEntry CreateDirectoryEntry(string path) => throw new NotSupportedException();

            public IEnumerable<ActiveDirectoryObject> GetGroupsFromAd(string groupName) => throw new NotSupportedException();

            public bool DoesDirectoryEntryExist(string path) => throw new NotSupportedException();

            public bool Exists(string path) => throw new NotSupportedException();

            public DirectorySearchResults FindByPath(string searchRootPath, string filter, string[] propertiesToLoad) => throw new NotSupportedException();

            public IDirectoryEntry SearchInGlobalCatalogByGuid(Guid objectGuid) => throw new NotSupportedException();

            public SecurityIdentifier GetGroupSid(string groupName) => throw new NotSupportedException();

            public SecurityIdentifier[] FindGroupSids(string groupName) => throw new NotSupportedException();

            public string GetGroupDistinguishedName(string groupName, IResourceProvider resourceProvider) => throw new NotSupportedException();
        }

        private sealed class Roles : IRoleSidProvider
        {
            public Dictionary<UserRole, SecurityIdentifier[]> Sids { get; } = new Dictionary<UserRole, SecurityIdentifier[]>();

            /// <summary>
            /// A role not set in Sids throws KeyNotFoundException.
            /// </summary>
            public SecurityIdentifier[] GetSidsForRole(UserRole role) => Sids[role];
        }

        private sealed class ManualDelayedJobExecuter : IDelayedJobExecuter, ICancelableDelayedJob
        {
            /// <summary>
            /// Only the last job added is held, so a second AddDelayedJob replaces the first.
            /// </summary>
            private Action _job;

            public TimeSpan Delay { get; private set; }

            public bool Canceled { get; private set; }

            public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job)
            {
                Delay = delay;
                _job = job;
                // The executer is its own cancel handle, so cancelling only sets Canceled.
                return this;
            }

            public void RunDue()
            {
                // The job is cleared before it runs, so a job that schedules its next run keeps
                // the new one instead of having it wiped.
                var job = _job;
                _job = null;
                job();
            }

            public void Cancel() => Canceled = true;
        }

        private sealed class Logger : IComponentLogger<ActiveDirectoryLoggerEventType>
        {
            /// <summary>
            /// Log output is thrown away.
            /// </summary>
            public void Write(string eventMessage, ActiveDirectoryLoggerEventType eventType)
            {
            }

            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }

        private sealed class Resources : IResourceProvider
        {
            /// <summary>
            /// Returns the resource name followed by one placeholder, so a message formatted with
            /// one argument still formats.
            /// </summary>
            public string GetString(string name) => name + " {0}";
        }
    }
}
