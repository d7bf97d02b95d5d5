/*
 * Role checker that reports WatchdogService membership for any SID and answers every other role
 * from an inner DomainUserMemberOfUserRoleCheckerStub built with three flags. The flags default to
 * false, so a stub made with no arguments says true for WatchdogService whatever the inner stub
 * holds.
 */
using System.Security.Principal;
using Common.ActiveDirectoryConfigurationStorage;
using ApplicationUserRole = Common.ActiveDirectoryConfigurationStorage.UserRole;

namespace Common.ActiveDirectoryProviders
{
    public sealed class RenviliaDomainUserMemberOfUserRoleCheckerStub : IDomainUserMemberOfUserRoleChecker
    {
        private readonly DomainUserMemberOfUserRoleCheckerStub _domainUserMemberOfUserRoleCheckerStub;

        public RenviliaDomainUserMemberOfUserRoleCheckerStub(bool isProductAdministrator = false,
                                                        bool isAvOperator = false,
                                                        bool isAvSecurityOfficer = false)
        {
            _domainUserMemberOfUserRoleCheckerStub = new DomainUserMemberOfUserRoleCheckerStub(isProductAdministrator,
                                                                                               isAvOperator,
                                                                                               isAvSecurityOfficer);
        }

        public bool IsUserMemberOfRole(SecurityIdentifier userSecurityIdentifier, ApplicationUserRole userRole)
        {
            // Short-circuit: for WatchdogService the inner stub is never consulted and the SID
            // plays no part in the answer.
            return userRole == ApplicationUserRole.WatchdogService ||
                   _domainUserMemberOfUserRoleCheckerStub.IsUserMemberOfRole(userSecurityIdentifier, userRole);
        }
    }
}
