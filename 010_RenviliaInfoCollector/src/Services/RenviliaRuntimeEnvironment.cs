/*
 * Each override returns a fixed value, except the installation path provider, which is created
 * anew on every call.
 */
using Enterprise.Common;
using Enterprise.InfoCollector.Services;

namespace Renvilia.InfoCollector.Services
{
	/// <summary>
	/// Supplies the RENVILIA-specific names, registry path and installation path provider to the shared
	/// runtime environment.
	/// </summary>
	public sealed class RenviliaRuntimeEnvironment : RuntimeEnvironmentBase
	{
		public RenviliaRuntimeEnvironment(InfoCollectorLogger logger)
			: base(logger)
		{
		}

		public override string InstallLogFileName
		{
			get
			{
				// The name is given without an extension.
				return "kseinstall";
			}
		}

		public override string ProductName
		{
			get
			{
				return "Daldario Security for Microsoft Exchange Server";
			}
		}
		
		protected override string ProductRegistryPath
		{
			get
			{
				// The key path has no hive prefix.
				return @"SOFTWARE\Daldario Lab\Daldario Security for Microsoft Exchange Server";
			}
		}

		protected override InstallationPathFromRegistryProviderBase GetInstallationPathProvider()
		{
			// The provider reads the installation path from the 32-bit registry view.
			return new RenviliaInstallationPathProvider();
		}
	}
}
