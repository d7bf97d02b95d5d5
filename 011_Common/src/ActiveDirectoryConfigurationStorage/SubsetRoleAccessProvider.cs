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

            // Each SecuritySubsetTrait adds one role/access pair. A subset with no such trait
            // still gets the watchdog entry.
            var traits = description.Traits.OfType<SecuritySubsetTrait>().ToArray();
            foreach (var trait in traits) 
            {
                yield return new RoleAccess(trait.UserRole, trait.AccessLevel);
            }

            // WatchdogService is always added last with Full access to every subset.
            // ProfileRoleSidProvider yields no SID for this role, so with a profile provider this
            // entry produces nothing.
            yield return new RoleAccess(UserRole.WatchdogService, SubsetAccessLevel.Full);
        }
    }
}
