using System.Collections.Generic;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;

namespace Renvilia.InfoCollector.Collectors
{
	/// <summary>
	/// Permissions info collector for RENVILIA Server.
	/// </summary>
	internal sealed class RenviliaPermissionsInfoCollector : PermissionsInfoCollectorBase
	{
		/// <summary>
		/// Creates a new instance of the <see cref="RenviliaPermissionsInfoCollector"/> class.
		/// </summary>
		public RenviliaPermissionsInfoCollector(RuntimeEnvironmentBase runtimeEnvironment, InfoCollectorLogger logger) : base(runtimeEnvironment, logger)
		{
		}

		/// <summary>
		/// Gets the Active Directory permission collectors for RENVILIA.
		/// </summary>
		protected override IEnumerable<PermissionsCollectorBase> GetActiveDirectoryPermissionCollectors()
		{
			return new PermissionsCollectorBase[]
			{
				new ProductActiveDirectoryContainerPermissionsCollector(GetRenviliaEntryPath(ServicesPartition), Logger),
				new ExchangeActiveDirectoryPermissionsCollector(ServicesPartition, Logger),
			};
		}

		private static string GetRenviliaEntryPath(string parentName)
		{
			return @"CN=RENVILIA8.0,CN=DaldarioLab," + parentName;
		}
	}
}
