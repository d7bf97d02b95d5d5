/*
 * Answers a role-to-SID query by asking every configured profile in turn. It loads all profile
 * role settings, builds a per-profile SID provider for each through the factory, and concatenates
 * their results, logging the loaded profile names and the final SIDs.
 */
using System.Linq;
using System.Security.Principal;
using Configuration.SecurityForExchange.Profiles;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class AllProfilesRoleSidProvider : IRoleSidProvider
	{
		private readonly IProfileSettingsProvider _profileSettingsProvider;
		private readonly IProfileRoleSidProviderFactory _profileRoleSidProviderFactory;
		private readonly IComponentLogger _logger;

		public AllProfilesRoleSidProvider(IComponentLogger logger, IProfileSettingsProvider profileSettingsProvider, IProfileRoleSidProviderFactory profileRoleSidProviderFactory)
		{
			_logger = logger;
			_profileSettingsProvider = profileSettingsProvider;
			_profileRoleSidProviderFactory = profileRoleSidProviderFactory;
		}

		public SecurityIdentifier[] GetSidsForRole(UserRole role)
		{
			IProfileRolesSettings[] allSettings = _profileSettingsProvider.GetAllSettings();
			_logger.WriteInformation("loaded profiles: " + allSettings.Select(profile => profile.ProfileName).JoinToString(", "));
			// SIDs are concatenated in profile order with no de-duplication, so a SID mapped to
			// the role in two profiles appears twice. With no profiles the result is an empty
			// array.
			var sids = allSettings
				.SelectMany(profileSettings => _profileRoleSidProviderFactory.Create(profileSettings).GetSidsForRole(role))
				.ToArray();
			_logger.WriteInformation(string.Format("sids for role {0}: {1}", role, sids.JoinToString(", ")));
			return sids;
		}
	}
}
