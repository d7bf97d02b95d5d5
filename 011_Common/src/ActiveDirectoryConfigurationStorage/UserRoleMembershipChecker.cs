/*
 * Adapts the two-argument role checker to a single-argument membership check by fixing one role at
 * construction. Callers that only have a user SID can then test membership in that role.
 */
using System.Security.Principal;
using Enterprise.Common.ServiceInfrastructure;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class UserRoleMembershipChecker : IUserMembershipChecker
	{
		private readonly IDomainUserMemberOfUserRoleChecker _domainUserMemberOfUserRoleChecker;
		private readonly UserRole _userRole;

		public UserRoleMembershipChecker(IDomainUserMemberOfUserRoleChecker domainUserMemberOfUserRoleChecker, UserRole userRole)
		{
			_domainUserMemberOfUserRoleChecker = domainUserMemberOfUserRoleChecker;
			_userRole = userRole;
		}

		public bool IsUserMember(SecurityIdentifier userSecurityIdentifier)
		{
			return _domainUserMemberOfUserRoleChecker.IsUserMemberOfRole(userSecurityIdentifier, _userRole);
		}
	}
}
