using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Helpers;

namespace Renvilia.InfoCollector.Services
{
	/// <summary>
	/// Provides information about Exchange Server.
	/// </summary>
	public sealed class ExchangeInfoProvider
	{
		private const string SoftwareMicrosoftExchangeV14 = @"SOFTWARE\Microsoft\ExchangeServer\v14";
		private const string SoftwareMicrosoftExchangeV15 = @"SOFTWARE\Microsoft\ExchangeServer\v15";

		private const string ExchangeConfiguredVersion = "ConfiguredVersion";

		// Here is the registry keys which were obtained experimentally on Exchange Server 2013 RTM and/or Exchange Server 2010 SP1.
		// The ExchangeEDgeTransport was assumed to be installed during the troubleshooting process on Exchange Server 2013 RTM.
		// But everything else from the list seems very solid.
		// The troubleshooting steps were the following:
		//   - made back up of the initial registry state of HLKM\SOFTWARE\Microsoft\ExchangeServer partition;
		//   - installed/uninstalled all the Exchange Server roles sequentially;
		//   - checked the state of HLKM\SOFTWARE\Microsoft\ExchangeServer after each of the installation steps.
		private static readonly string[] ExchangeServerInterstingRoles =
		{
			"MailboxRole",
			"FrontendTransportRole",
			"UnifiedMessagingRole",
			"HubTransportRole",
			"EdgeTransportRole"
		};

		/// <summary>
		/// Gets the Exchange Server version.
		/// If none is installed, returns warning message.
		/// </summary>
		public string GetVersion()
		{
			// The version is taken from whichever role is listed first, so on a server with
			// several roles any one role's ConfiguredVersion is reported.
			Dictionary<string, string> installedRoles = ListRoles();

			var rolesVersionsValue = installedRoles.Values;
			if (!rolesVersionsValue.Any())
			{
				return "Could not find any Exchange Role installed on this computer, failed to detect Exchange version.";
			}

			return rolesVersionsValue.First();
		}
        
		/// <summary>
		/// Makes a Dictionary from role to role version.
		/// </summary>
		public Dictionary<string, string> ListRoles()
		{
			// The v15 key is checked first, and v14 is read only when no v15 role is found, so the
			// two are never merged.
			Dictionary<string, string> installedRoles = ListRolesForParticularExchangeVersion(SoftwareMicrosoftExchangeV15);
			if (!installedRoles.Any())
			{
				return ListRolesForParticularExchangeVersion(SoftwareMicrosoftExchangeV14);
			}
			return installedRoles;
		}

		private static Dictionary<string, string> ListRolesForParticularExchangeVersion(string rootRegistryPath)
		{
			var installedRolesList = new Dictionary<string, string>();
			foreach (string roleDescriptor in ExchangeServerInterstingRoles)
			{
				string roleRegistryPath = rootRegistryPath + @"\" + roleDescriptor;
				// The 32-bit registry view is used; a role counts as installed only when its
				// ConfiguredVersion is non-empty.
				string roleVersion = RegistryHelper.GetValue(RegistryHelper.LocalMachine32, roleRegistryPath, ExchangeConfiguredVersion);
				if (!string.IsNullOrEmpty(roleVersion))
				{
					// Each role name appears once in the array, so Add cannot hit a duplicate key.
					installedRolesList.Add(roleDescriptor, roleVersion);
				}
			}
			return installedRolesList;
		}
	}
}
