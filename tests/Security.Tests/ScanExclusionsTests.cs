/*
 * Checks how exclusions from scanning are expanded by two providers built on the same arguments.
 * AntivirusProvider leaves the expansion to its base class and only says where the list is.
 * ListProvider expands through ExpandExclusionList. The nested Directory answers address and
 * group-member lookups from dictionaries and records every group whose members were asked for.
 * ManualDelayedJobExecuter only collects the jobs a provider schedules, so a refresh happens only
 * when a test calls RunLast. RecordingRaiser keeps the selector of each subset-updated event. The
 * source settings are held in a PersistedValueHolder whose Value a test can replace.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.ActiveDirectoryProviders;
using Common.UserScanExclusion;
using Configuration.SecurityForExchange.ScanExcludedItem;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.UpdateNotifications;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The users excluded from scanning as the scanners get them: text entries kept as they are, directory entries
    /// replaced by their addresses and, for groups, their members' addresses; a switched-off list empty; the
    /// expansion kept until the settings change or the refresh period ends, subscribers told of a change.
    /// </summary>
    public sealed class ScanExclusionsTests
    {
        /// <summary>
        /// User and Group have directory entries set up in the constructor. Missing has none, so
        /// both lookups fail for it and it adds nothing to the expanded list.
        /// </summary>
        private static readonly Guid User = new Guid("11111111-1111-1111-1111-111111111111");
        private static readonly Guid Group = new Guid("22222222-2222-2222-2222-222222222222");
        private static readonly Guid Missing = new Guid("33333333-3333-3333-3333-333333333333");

        private readonly ISubsetTypeManager _typeManager = new SubsetTypeManager();
        private readonly Directory _directory = new Directory();
        /// <summary>
        /// Jobs are kept, not run on their delay. RunLast runs the newest one, which acts as the
        /// end of the refresh period.
        /// </summary>
        private readonly ManualDelayedJobExecuter _jobs = new ManualDelayedJobExecuter();
        private readonly RecordingRaiser _raiser = new RecordingRaiser();

        /// <summary>
        /// The subset type the providers fill. SubsetTypeManager creates objects for these
        /// interfaces, so they need no class of their own.
        /// </summary>
        public interface IExpandedExclusions : IEntityListSettings<IExpandedScanExcludedItem>
        {
        }

        /// <summary>
        /// The source subset: it holds the exclusion list that the providers read.
        /// </summary>
        public interface IUserExclusions
        {
            IEntityListSettings<IScanExcludedItem> Exclusions { get; set; }
        }

        public interface IExclusionList : IEntityListSettings<IScanExcludedItem>
        {
        }

        public ScanExclusionsTests()
        {
            _directory.Addresses[User] = new[] { Member("user@corp.test", "User", "/o=corp/cn=user") };
            _directory.Addresses[Group] = new[] { Member("group@corp.test", "Group", "/o=corp/cn=group") };
            // User has members here only so the test can show they are never asked for: User is
            // added as a non-container.
            _directory.Members[User] = new[] { Member("not-a-member@corp.test", "Nobody", "/o=corp/cn=nobody") };
            _directory.Members[Group] = new[]
            {
                Member("alice@corp.test", "Alice", "/o=corp/cn=alice"),
                Member("bob@corp.test", "Bob", "/o=corp/cn=bob")
            };
        }

        [Fact]
        public void TextIsKeptInEveryFieldAndDirectoryItemsAreExpandedToAddressesAndGroupMembers()
        {
            // Expected order: the text entry, User's address, Group's own address, then Group's
            // members. Missing contributes nothing.
            var holder = Holder(true, Text("outsider@other.test"), Ad(User, false), Ad(Group, true), Ad(Missing, true));

            // Both providers must give the same result from the same source.
            foreach (var provider in new IExclusionsProvider[] { new AntivirusProvider(Arguments(holder)), new ListProvider(Arguments(holder)) })
            {
                var loaded = provider.LoadExpanded();

                Assert.True(loaded.Enabled);
                Assert.Equal(
                    new[] { "outsider@other.test", "user@corp.test", "group@corp.test", "alice@corp.test", "bob@corp.test" },
                    loaded.List.Select(item => item.Email).ToArray());

                // A text entry's raw value is copied into the display name, legacy DN and mailbox
                // folder name as well as the email.
                var text = loaded.List[0];
                Assert.Equal(
                    new[] { "outsider@other.test", "outsider@other.test", "outsider@other.test" },
                    new[] { text.DisplayName, text.LegacyExchangeDn, text.MailboxFolderName });

                // A member keeps the name and legacy DN that came from the directory.
                var alice = loaded.List.Single(item => item.Email == "alice@corp.test");
                Assert.Equal("Alice", alice.DisplayName);
                Assert.Equal("/o=corp/cn=alice", alice.LegacyExchangeDn);
            }

            // A user's members are never asked for; only containers are expanded.
            Assert.DoesNotContain(User, _directory.MembersAsked);
        }

        [Fact]
        public void ASwitchedOffListLoadsEmpty()
        {
            // The list is off but holds items, and it must still come out empty.
            var holder = Holder(false, Text("outsider@other.test"), Ad(Group, true));

            foreach (var provider in new IExclusionsProvider[] { new AntivirusProvider(Arguments(holder)), new ListProvider(Arguments(holder)) })
            {
                var loaded = provider.LoadExpanded();

                Assert.False(loaded.Enabled);
                Assert.Empty(loaded.List);
            }
        }

        [Fact]
        public void TheExpansionIsKeptUntilTheSettingsChangeOrTheRefreshAndSubscribersAreTold()
        {
            var holder = Holder(true, Ad(Group, true));
            var provider = new AntivirusProvider(Arguments(holder));

            // Nothing has been read yet: a change is left to the first load, and nobody is told.
            holder.Value = Sources(true, Ad(Group, true));
            Assert.Empty(_raiser.Selectors);

            // 3 = Group's own address plus Alice and Bob.
            Assert.Equal(3, provider.LoadExpanded().List.Count);

            // A membership change is not seen until the refresh period ends.
            _directory.Members[Group] = new[] { Member("carol@corp.test", "Carol", "/o=corp/cn=carol") };
            Assert.Equal(3, provider.LoadExpanded().List.Count);

            // Runs the refresh job the provider scheduled. The next load re-expands Group and
            // finds Carol in place of Alice and Bob.
            _jobs.RunLast();
            Assert.Equal(new[] { "group@corp.test", "carol@corp.test" }, provider.LoadExpanded().List.Select(item => item.Email).ToArray());
            // One update event for the refresh. Its selector matches the expanded subset type and
            // not the source type.
            var selector = Assert.Single(_raiser.Selectors);
            Assert.True(selector(typeof(IExpandedExclusions)));
            Assert.False(selector(typeof(IUserExclusions)));

            // Saved settings are expanded at once.
            holder.Value = Sources(true, Text("outsider@other.test"));
            // New settings replace the group with one text entry at once, without RunLast, and
            // raise a second update event.
            Assert.Equal(new[] { "outsider@other.test" }, provider.LoadExpanded().List.Select(item => item.Email).ToArray());
            Assert.Equal(2, _raiser.Selectors.Count);

            // A loaded subset is the caller's own: changing it leaves the next load whole.
            provider.LoadExpanded().List.Clear();
            Assert.Single(provider.LoadExpanded().List);
        }

        private GroupExpandedUserScanExclusionsProviderArguments<IUserExclusions> Arguments(PersistedValueHolder<IUserExclusions> holder)
        {
            // Directory fills two parameters, as the address provider and as the group-member
            // provider. ManualDelayedJobExecuter ignores the ten-minute delay.
            return new GroupExpandedUserScanExclusionsProviderArguments<IUserExclusions>(
                _typeManager, _raiser, _directory, _directory, holder, _jobs, new NullLogger(), TimeSpan.FromMinutes(10));
        }

        private PersistedValueHolder<IUserExclusions> Holder(bool enabled, params IScanExcludedItem[] items)
        {
            return new PersistedValueHolder<IUserExclusions>(Sources(enabled, items));
        }

        private IUserExclusions Sources(bool enabled, params IScanExcludedItem[] items)
        {
            // Both subsets come from the type manager, so they are the same kind of objects the
            // providers create.
            var list = _typeManager.CreateObject<IExclusionList>();
            list.Enabled = enabled;
            foreach (var item in items)
            {
                list.List.Add(item);
            }

            var sources = _typeManager.CreateObject<IUserExclusions>();
            sources.Exclusions = list;
            return sources;
        }

        private IScanExcludedItem Text(string value)
        {
            var item = _typeManager.CreateObject<IScanExcludedItem>();
            item.RawExclusionValue = value;
            return item;
        }

        private IScanExcludedItem Ad(Guid guid, bool isContainer)
        {
            var item = _typeManager.CreateObject<IScanExcludedItem>();
            // The raw value is only the GUID as text. ItemGuid and IsContainer decide whether the
            // entry is looked up and whether its members are asked for.
            item.RawExclusionValue = guid.ToString();
            item.ItemGuid = guid;
            item.IsContainer = isContainer;
            return item;
        }

        private static GroupMember Member(string email, string name, string legacyExchangeDn) => new GroupMember(email, name, legacyExchangeDn);

        private interface IExclusionsProvider
        {
            IExpandedExclusions LoadExpanded();
        }

        /// <summary>
        /// Only gives the base class the place of the list in the source subset; the expansion
        /// itself happens in the base class.
        /// </summary>
        private sealed class AntivirusProvider : GroupExpandedAntivirusUserScanExclusionsProvider<IUserExclusions, IExpandedExclusions>, IExclusionsProvider
        {
            public AntivirusProvider(GroupExpandedUserScanExclusionsProviderArguments<IUserExclusions> arguments)
                : base(arguments)
            {
            }

            /// <summary>
            /// Load returns a wrapper, and its Subset is the expanded list with the interface type
            /// the test reads.
            /// </summary>
            public IExpandedExclusions LoadExpanded() => (IExpandedExclusions)Load().Subset;

            protected override IEntityListSettings<IScanExcludedItem> GetExclusionListProperty(IUserExclusions userScanExclusionSubset) => userScanExclusionSubset.Exclusions;
        }

        private sealed class ListProvider : UsersListBasedGroupExpandedScanExclusionsProviderBase<IUserExclusions, IExpandedExclusions>, IExclusionsProvider
        {
            public ListProvider(GroupExpandedUserScanExclusionsProviderArguments<IUserExclusions> arguments)
                : base(arguments)
            {
            }

            public IExpandedExclusions LoadExpanded() => (IExpandedExclusions)Load().Subset;

            /// <summary>
            /// Reads the holder's current value, copies its Enabled flag to the result, and expands
            /// its items into the result's list.
            /// </summary>
            protected override void ExpandExclusionList(IExpandedExclusions result)
            {
                var source = Arguments.UserScanExclusionSubsetHolder.Value.Exclusions;
                result.Enabled = source.Enabled;
                ExpandUsersToTargetList(source.List, result.List);
            }
        }

        private sealed class Directory : IMemberEmailsProvider, IRenviliaGroupMembersProvider
        {
            public Dictionary<Guid, GroupMember[]> Addresses { get; } = new Dictionary<Guid, GroupMember[]>();

            public Dictionary<Guid, GroupMember[]> Members { get; } = new Dictionary<Guid, GroupMember[]>();

            public List<Guid> MembersAsked { get; } = new List<Guid>();

            public bool TryGetProxyAddressesByGuid(Guid memberGuid, out ReadOnlyCollection<GroupMember> proxyAddresses) =>
                TryGet(Addresses, memberGuid, out proxyAddresses);

            /// <summary>
            /// Every group whose members are asked for is recorded, so a test can prove that a
            /// non-container was never expanded.
            /// </summary>
            public bool TryGetGroupMembers(Guid groupGuid, out ReadOnlyCollection<GroupMember> proxyAddresses)
            {
                MembersAsked.Add(groupGuid);
                return TryGet(Members, groupGuid, out proxyAddresses);
            }

            private static bool TryGet(Dictionary<Guid, GroupMember[]> source, Guid guid, out ReadOnlyCollection<GroupMember> members)
            {
                GroupMember[] found;
                // An unknown GUID leaves found null, so the lookup reports false and gives a null
                // collection.
                members = source.TryGetValue(guid, out found) ? Array.AsReadOnly(found) : null;
                return found != null;
            }
        }

        private sealed class RecordingRaiser : ISubsetUpdatedEventRaiser
        {
            /// <summary>
            /// One selector for each subset-updated event, in the order they were raised.
            /// </summary>
            public List<Func<Type, bool>> Selectors { get; } = new List<Func<Type, bool>>();

            public void RaiseSubsetUpdatedEvent(Func<Type, bool> subsetSelector) => Selectors.Add(subsetSelector);

            /// <summary>
            /// Updating events are not recorded; only updated events are checked.
            /// </summary>
            public void RaiseSubsetUpdatingEvent(object newSubsetValue)
            {
            }
        }

        private sealed class NullLogger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }

        private sealed class ManualDelayedJobExecuter : IDelayedJobExecuter
        {
            private readonly List<Action> _jobs = new List<Action>();

            /// <summary>
            /// The delay is ignored; the job only runs when a test calls RunLast.
            /// </summary>
            public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action job)
            {
                _jobs.Add(job);
                return null;
            }

            /// <summary>
            /// Runs only the newest job. It throws if no job has been scheduled yet.
            /// </summary>
            public void RunLast() => _jobs[_jobs.Count - 1]();
        }
    }
}
