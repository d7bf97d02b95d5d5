/*
 * Grants subset access to any account that the local-system-aware account checker accepts, and
 * otherwise falls back to the inherited checks based on the subset description provider and domain
 * group membership. The constructor passes those two dependencies to the base class and keeps the
 * extra checker for each call.
 */
using System;
using System.Security.Principal;
using Common.Services;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration.SubsetsInformation
{
    public sealed class LocalSystemAwareSubsetAccessPermissionsChecker : SubsetAccessPermissionsChecker
    {
        private readonly LocalSystemAwareAccountChecker _localSystemAwareAccountChecker;

        public LocalSystemAwareSubsetAccessPermissionsChecker(ISubsetDescriptionProvider subsetDescriptionProvider, IDomainUserMemberOfGroupChecker domainUserMemberOfGroupChecker, LocalSystemAwareAccountChecker localSystemAwareAccountChecker)
            : base(subsetDescriptionProvider, domainUserMemberOfGroupChecker)
        {
            _localSystemAwareAccountChecker = localSystemAwareAccountChecker;
        }

        public override bool IsAccessPermitted(Type settingType, SecurityIdentifier sid, SubsetAccessLevel minimumRequiredAccessLevel)
        {
            // A permitted account short-circuits the check, so the setting type and the minimum
            // required access level are never looked at for it.
            if (_localSystemAwareAccountChecker.IsAccessPermitted(sid))
            {
                return true;
            }

            return base.IsAccessPermitted(settingType, sid, minimumRequiredAccessLevel);
        }
    }
}
