/*
 * Checks three pieces: SubsetRoleAccessProvider, SubsetAccessPermissionsChecker and
 * UserAccessHelper. All work against one test-only subset interface. Descriptions gives it three
 * security traits, and Members puts Operator in the AvOperator role and Officer in the
 * AvSecurityOfficer role, while Outsider is in none. The provider turns traits into role and
 * access pairs. The checker joins those pairs with role membership to decide whether an account
 * may read or write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Common.ActiveDirectoryConfigurationStorage;
using Common.Configuration.SubsetsInformation.Traits;
using Enterprise.Configuration.SubsetTraits;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Who may read and write a subset: the roles named by its security traits with their access, the watchdog
    /// service always with write access; the strongest access of an account when several are listed.
    /// </summary>
    public sealed class SubsetAccessTests
    {
        /// <summary>
        /// Three fixed account SIDs, used only to compare identities in Members and in the
        /// assertions.
        /// </summary>
        private static readonly SecurityIdentifier Operator = new SecurityIdentifier("S-1-5-21-1-2-3-1101");
        private static readonly SecurityIdentifier Officer = new SecurityIdentifier("S-1-5-21-1-2-3-1102");
        private static readonly SecurityIdentifier Outsider = new SecurityIdentifier("S-1-5-21-1-2-3-1103");

        /// <summary>
        /// An empty interface, used only as the subset type key that the traits are attached to.
        /// </summary>
        public interface IOperatorsReadOfficersWrite
        {
        }

        [Fact]
        public void ASubsetsRolesAreThoseOfItsTraitsGroupsWithTheWatchdogServiceWriting()
        {
            var access = new SubsetRoleAccessProvider(new Descriptions()).GetAccessForSubset(typeof(IOperatorsReadOfficersWrite));

            // The three traits give only two group entries here, listed operator first, and the
            // watchdog entry comes last; Assert.Equal compares in order, so another order or an
            // extra entry fails.
            Assert.Equal(
                new[] { new RoleAccess(UserRole.AvOperator, SubsetAccessLevel.Read), new RoleAccess(UserRole.AvSecurityOfficer, SubsetAccessLevel.Write), new RoleAccess(UserRole.WatchdogService, SubsetAccessLevel.Write) },
                access);
        }

        [Fact]
        public void AReadingRoleMayReadButNotWriteAWritingRoleMayBothAndOthersNeither()
        {
            var checker = new SubsetAccessPermissionsChecker(new Members(), new SubsetRoleAccessProvider(new Descriptions()));
            Type subset = typeof(IOperatorsReadOfficersWrite);

            Assert.True(checker.IsAccessPermitted(subset, Operator, SubsetAccessLevel.Read));
            // Read access through a role does not grant Write.
            Assert.False(checker.IsAccessPermitted(subset, Operator, SubsetAccessLevel.Write));
            Assert.True(checker.IsAccessPermitted(subset, Officer, SubsetAccessLevel.Write));
            // An account in no role is refused even Read.
            Assert.False(checker.IsAccessPermitted(subset, Outsider, SubsetAccessLevel.Read));
        }

        [Fact]
        public void EachAccountKeepsItsStrongestAccessAndAReadOnlyAccountKeepsReading()
        {
            // Operator appears twice with Read and Officer appears with both Read and Write, so
            // the result must hold one entry per SID: Operator stays at Read and Officer rises to
            // Write.
            var selected = UserAccessHelper.SelectMostPowerfulPermissions(new[]
            {
                new UserAccess(Operator, SubsetAccessLevel.Read),
                new UserAccess(Officer, SubsetAccessLevel.Read),
                new UserAccess(Officer, SubsetAccessLevel.Write),
                new UserAccess(Operator, SubsetAccessLevel.Read),
            });

            Assert.Equal(2, selected.Length);
            Assert.Equal(SubsetAccessLevel.Read, selected.Single(access => access.Sid == Operator).Access);
            Assert.Equal(SubsetAccessLevel.Write, selected.Single(access => access.Sid == Officer).Access);
        }

        private sealed class Descriptions : SubsetDescriptionProviderBase
        {
            protected override IEnumerable<SubsetDescription> GetSubsetDescriptions()
            {
                return new[]
                {
                    new SubsetDescription(typeof(IOperatorsReadOfficersWrite), new ISubsetTrait[]
                    {
                        new SecuritySubsetTrait("Renvilia AV Security Officers", SubsetAccessLevel.Write),
                        new SecuritySubsetTrait("Renvilia AV Operators", SubsetAccessLevel.Read),
                        new SecuritySubsetTrait("Renvilia Security Officers", SubsetAccessLevel.Write),
                    }),
                };
            }
        }

        private sealed class Members : IDomainUserMemberOfUserRoleChecker
        {
            public bool IsUserMemberOfRole(SecurityIdentifier userSecurityIdentifier, UserRole userRole)
            {
                // SecurityIdentifier's == operator compares values, so equal SIDs match even when
                // they are separate instances.
                return (userSecurityIdentifier == Operator && userRole == UserRole.AvOperator)
                       || (userSecurityIdentifier == Officer && userRole == UserRole.AvSecurityOfficer);
            }
        }
    }
}
