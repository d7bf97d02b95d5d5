/*
 * Decides whether a user SID belongs to a role by resolving the role to SIDs and checking each one
 * against Active Directory. A LocalSystem caller is first swapped for the current computer's
 * directory object. Each role SID is then looked up: a group is checked through its member list,
 * and any other object matches only the identical SID.
 */
using System.Linq;
using System.Security.Principal;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;
using IResourceProvider = Enterprise.Common.Localizing.IResourceProvider;
using EnterpriseResourcesStringsResourceProviderHelper = Enterprise.Common.Localizing.EnterpriseResourcesStringsResourceProviderHelper;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class DomainUserMemberOfUserRoleChecker : IDomainUserMemberOfUserRoleChecker
	{
		private readonly IDirectoryEntryFactory _directoryEntryFactory;
		private readonly IComponentLogger<ActiveDirectoryLoggerEventType> _logger;
		private readonly IResourceProvider _resourceProvider;
		private readonly IGroupMembersProvider _groupMembersProvider;
		private readonly IRoleSidProvider _roleSidProvider;

		public DomainUserMemberOfUserRoleChecker(
			IDirectoryEntryFactory directoryEntryFactory,
			IComponentLogger<ActiveDirectoryLoggerEventType> logger,
			IResourceProvider resourceProvider,
			IGroupMembersProvider groupMembersProvider,
			IRoleSidProvider roleSidProvider)
		{
			_directoryEntryFactory = directoryEntryFactory;
			_logger = logger;
			_resourceProvider = resourceProvider;
			_groupMembersProvider = groupMembersProvider;
			_roleSidProvider = roleSidProvider;
		}

		public bool IsUserMemberOfRole(SecurityIdentifier userSecurityIdentifier, UserRole userRole)
		{
			SecurityIdentifier userSid;
			// If the LocalSystem substitution fails, the user is treated as outside every role.
			if (!TryDisclosureUserIfRequired(userSecurityIdentifier, out userSid))
			{
				return false;
			}

			// Any stops at the first matching role SID, so later SIDs are not looked up in the
			// directory. A role with no SIDs gives false.
			return _roleSidProvider.GetSidsForRole(userRole).Any(roleSid => CheckUserRoleMembership(roleSid, userSid));
		}

		private bool TryDisclosureUserIfRequired(SecurityIdentifier userSecurityIdentifier, out SecurityIdentifier disclosureUser)
		{
			disclosureUser = userSecurityIdentifier;
			try
			{
				// A LocalSystem SID is replaced by the SID of the current computer's directory
				// object; every other SID passes through unchanged.
				if (userSecurityIdentifier.IsWellKnown(WellKnownSidType.LocalSystemSid))
				{
					disclosureUser = _directoryEntryFactory.GetCurrentComputerFromAd().SecurityIdentifier;
				}

				return true;
			}
			catch (ActiveDirectoryUserNotFoundException)
			{
				// The assignment in the try block never completed, so the logged value is the
				// caller's original SID.
				_logger.Write(EnterpriseResourcesStringsResourceProviderHelper.GetString_ActiveDirectory_UserWasNotFound(_resourceProvider, disclosureUser.Value), ActiveDirectoryLoggerEventType.DeploymentConfigurationError);
				return false;
			}
		}

		private bool CheckUserRoleMembership(SecurityIdentifier roleSid, SecurityIdentifier userSid)
		{
			ActiveDirectoryObject group;
			if (_directoryEntryFactory.TryGetObjectBySid(roleSid, out group))
			{
				if (group.IsGroup)
				{
					// The user matches if any user the group members provider returns for the
					// group's object GUID has the same SID.
					return _groupMembersProvider.GetGroupUsers(group.ObjectGuid).Any(user => user.SecurityIdentifier == userSid);
				}

				// The role SID resolves to a non-group object, so only that exact SID matches.
				return userSid == roleSid;
			}

			// An unresolved role SID is logged and counts as no match, which lets the remaining
			// role SIDs still be tried.
			_logger.Write(EnterpriseResourcesStringsResourceProviderHelper.GetString_ActiveDirectory_GroupWasNotFound(_resourceProvider, roleSid.Value), ActiveDirectoryLoggerEventType.GroupWasNotFound);
			return false;
		}
	}
}
