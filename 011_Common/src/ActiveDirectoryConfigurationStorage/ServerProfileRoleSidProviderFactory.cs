/*
 * Builds a role SID provider for the server's own profile. It falls back to the unknown-profile
 * role settings when the server provider reports no current profile settings.
 */
using Enterprise.Common.Logging;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class ServerProfileRoleSidProviderFactory : IServerProfileRoleSidProviderFactory
	{
		private readonly Configuration.IServerProfileSettingsProvider _serverProfileSettingsProvider;
		private readonly IComponentLogger _logger;
		
		public ServerProfileRoleSidProviderFactory(Configuration.IServerProfileSettingsProvider serverProfileSettingsProvider, IComponentLogger logger)
		{
			_serverProfileSettingsProvider = serverProfileSettingsProvider;
			_logger = logger;
		}

		public IRoleSidProvider Create()
		{
			// A delegate is passed instead of a settings object, so the current profile is looked
			// up when the provider invokes it, not when Create runs.
			return new ProfileRoleSidProvider(GetCurrentProfileOrUnknownProfile, _logger);
		}

		private global::Configuration.SecurityForExchange.Profiles.IProfileRolesSettings GetCurrentProfileOrUnknownProfile()
		{
			global::Configuration.SecurityForExchange.Profiles.IProfileRolesSettings profileRolesSettings;
			return _serverProfileSettingsProvider.TryGetCurrentProfileRolesSettings(out profileRolesSettings) ? profileRolesSettings : global::Configuration.SecurityForExchange.Profiles.UnknownProfileRoles.ProfileRoles;
		}
	}
}
