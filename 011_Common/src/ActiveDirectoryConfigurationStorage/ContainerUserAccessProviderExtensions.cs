/*
 * Assembles complete access lists for the two container kinds by combining global-user entries
 * with profile-user entries obtained from ContainerUserAccessProvider.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Configuration.SecurityForExchange.Profiles;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public static class ContainerUserAccessProviderExtensions
	{
		/// <summary>
		/// Global users' entries come first, then each profile's users under the global container's
		/// role table, in array order. An empty profile array leaves just the global entries.
		/// </summary>
		public static UserAccess[] GetGlobalContainerPermissions(this ContainerUserAccessProvider containerUserAccessProvider, IProfileRolesSettings[] profiles)
		{
			var permissions = containerUserAccessProvider.GetContainerPermissionsForGlobalUsers(ConfigurationContainerType.Global);
			var profilesPermissions = new List<UserAccess>();
			foreach (var profile in profiles)
			{
				profilesPermissions.AddRange(containerUserAccessProvider.GetContainerPermissionsForProfileUsers(profile, ConfigurationContainerType.Global));
			}

			return permissions.Concat(profilesPermissions).ToArray();
		}

		/// <summary>
		/// Same ordering for a single profile container: global users first, then that profile's
		/// own users.
		/// </summary>
		public static UserAccess[] GetProfileContainerPermissions(this ContainerUserAccessProvider containerUserAccessProvider, IProfileRolesSettings profileSettings)
		{
			return containerUserAccessProvider.GetContainerPermissionsForGlobalUsers(ConfigurationContainerType.Profile).Concat(containerUserAccessProvider.GetContainerPermissionsForProfileUsers(profileSettings, ConfigurationContainerType.Profile)).ToArray();
		}
	}
}
