namespace Common.ActiveDirectoryConfigurationStorage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Common.Configuration.SubsetsInformation;
    using Common.Configuration.SubsetsInformation.Traits;

    using Enterprise.Configuration.SubsetTraits;
    
    /// <summary>
    /// Default implementation of ISubsetRoleAccessProvider, it gets information from the security traits of the subset description.
    /// </summary>
    public sealed class SubsetRoleAccessProvider : ISubsetRoleAccessProvider
    {
        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

        public SubsetRoleAccessProvider(ISubsetDescriptionProvider subsetDescriptionProvider)
        {
            _subsetDescriptionProvider = subsetDescriptionProvider;
        }

        /// <summary>
        /// Gets roles and access levels to subset.
        /// </summary>
        /// <param name="subset">Subset to get role information to.</param>
        public RoleAccess[] GetAccessForSubset(Type subset) 
        {
            return EnumerateRolesForSubset(subset).ToArray();
        }

        private IEnumerable<RoleAccess> EnumerateRolesForSubset(Type subset)
        {
            var description = _subsetDescriptionProvider[subset];

            // Each SecuritySubsetTrait of a role's well-known group adds one role/access pair; a
            // group of no role adds none. A subset with no such trait still gets the watchdog entry.
            var traits = description.Traits.OfType<SecuritySubsetTrait>().ToArray();
            foreach (var role in new[] { UserRole.ProductAdministrator, UserRole.WatchdogService, UserRole.AvOperator, UserRole.AvSecurityOfficer })
            {
                foreach (var trait in traits.Where(trait => trait.SecurityGroup == role.GetWellKnownGroup()))
                {
                    yield return new RoleAccess(role, trait.AccessLevel);
                }
            }

            // WatchdogService is always added last with Write access to every subset.
            // ProfileRoleSidProvider yields no SID for this role, so with a profile provider this
            // entry produces nothing.
            yield return new RoleAccess(UserRole.WatchdogService, SubsetAccessLevel.Write);
        }
    }
}
