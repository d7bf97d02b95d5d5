/*
 * Decides whether a Windows account may access a subset type. It checks the account's role
 * memberships against the role access list the provider returns for that type.
 */
using System;
using System.Linq;
using System.Security.Principal;
using Common.ActiveDirectoryConfigurationStorage;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.Transport;

namespace Common.Configuration.SubsetsInformation.Traits
{
	public sealed class SubsetAccessPermissionsChecker : ISubsetAccessPermissionsChecker
	{
		private readonly IDomainUserMemberOfUserRoleChecker _domainUserMemberOfUserRoleChecker;
		private readonly ISubsetRoleAccessProvider _subsetRoleAccessProvider;

		public SubsetAccessPermissionsChecker(IDomainUserMemberOfUserRoleChecker domainUserMemberOfUserRoleChecker,
			ISubsetRoleAccessProvider subsetRoleAccessProvider)
		{
			_domainUserMemberOfUserRoleChecker = domainUserMemberOfUserRoleChecker;
			_subsetRoleAccessProvider = subsetRoleAccessProvider;
		}

		public bool IsAccessPermitted(Type settingType, SecurityIdentifier sid, SubsetAccessLevel minimumRequiredAccessLevel)
		{
			RoleAccess[] subsetAccessTypes = _subsetRoleAccessProvider.GetAccessForSubset(settingType);
			// Access is granted if any role the sid belongs to has Write access, or has any access
			// while only Read is required. For example, a Read role grants a Read request but not
			// a Write request. An empty role list always denies.
			return subsetAccessTypes
				.Any(roleAccess => _domainUserMemberOfUserRoleChecker.IsUserMemberOfRole(sid, roleAccess.Role) &&
				                   (roleAccess.Access == SubsetAccessLevel.Write || minimumRequiredAccessLevel == SubsetAccessLevel.Read));
		}
	}
}
