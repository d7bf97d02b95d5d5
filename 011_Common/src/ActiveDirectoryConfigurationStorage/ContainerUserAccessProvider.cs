/*
 * Turns role-level access rules into per-SID access entries for a container. Both public methods
 * fetch the container's role table from the access provider and expand each role through a SID
 * provider. Global users go through the single global provider, and a profile's users go through a
 * provider the factory builds from that profile's settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Configuration.SecurityForExchange.Profiles;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public class ContainerUserAccessProvider
	{
		private readonly IProfileRoleSidProviderFactory _profileRoleSidProviderFactory;
		private readonly IRoleSidProvider _globalRoleSidProvider;
		private readonly IConfigurationContainerAccessProvider _configurationContainerAccessProvider;

		public ContainerUserAccessProvider(
			IProfileRoleSidProviderFactory profileRoleSidProviderFactory,
			IRoleSidProvider globalRoleSidProvider,
			IConfigurationContainerAccessProvider configurationContainerAccessProvider)
		{
			_profileRoleSidProviderFactory = profileRoleSidProviderFactory;
			_globalRoleSidProvider = globalRoleSidProvider;
			_configurationContainerAccessProvider = configurationContainerAccessProvider;
		}

		public UserAccess[] GetContainerPermissionsForGlobalUsers(ConfigurationContainerType configurationContainerType)
		{
			return GetSubsetPermissions(_configurationContainerAccessProvider.GetAccessForContainer(configurationContainerType), _globalRoleSidProvider).ToArray();
		}

		public UserAccess[] GetContainerPermissionsForProfileUsers(IProfileRolesSettings profileSettings, ConfigurationContainerType configurationContainerType)
		{
			return GetSubsetPermissions(_configurationContainerAccessProvider.GetAccessForContainer(configurationContainerType), _profileRoleSidProviderFactory.Create(profileSettings)).ToArray();
		}

		/// <summary>
		/// Lazy iterator: SID lookups happen only when the caller enumerates, which the public
		/// methods force with ToArray. Output keeps the role table order, then each role's SID
		/// order. A SID reached through two roles yields two entries, and a role with no SIDs
		/// yields none.
		/// </summary>
		private IEnumerable<UserAccess> GetSubsetPermissions(RoleAccess[] roleAccesses, IRoleSidProvider roleSidProvider)
		{
			foreach (var roleAccess in roleAccesses)
			{
				foreach (SecurityIdentifier sid in roleSidProvider.GetSidsForRole(roleAccess.Role))
				{
					yield return new UserAccess(sid, roleAccess.Access);
				}
			}
		}
	}
}
