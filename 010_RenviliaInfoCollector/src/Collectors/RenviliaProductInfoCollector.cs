using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Enterprise.Common;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;

namespace Renvilia.InfoCollector.Collectors
{
	/// <summary>
	/// Collects information about RENVILIA product.
	/// </summary>
	public sealed class RenviliaProductInfoCollector : InfoCollectorBase<StringBuilder>
	{
		/// <summary>
		/// This must match the service name used by the event log collector in
		/// RenviliaTaskGroupsFactory.
		/// </summary>
		private const string ProductServiceName = "KSCM8";
		private readonly RuntimeEnvironmentBase _runtimeEnvironment;

		/// <summary>
		/// Creates a new instance of the <see cref="RenviliaProductInfoCollector"/> class.
		/// </summary>
		public RenviliaProductInfoCollector(RuntimeEnvironmentBase runtimeEnvironment, InfoCollectorLogger logger)
			: base(logger)
		{
			_runtimeEnvironment = runtimeEnvironment;
		}

		/// <summary>
		/// Gets the description of this log collector for debug purpose.
		/// </summary>
		public override string Description
		{
			get
			{
				return "General RENVILIA information";
			}
		}

		/// <summary>
		/// Collects the information into the given string builder.
		/// </summary>
		protected override void InternalCollectInto(StringBuilder contentBuilder)
		{
			if (_runtimeEnvironment.IsProductInstalled())
			{
				string commonBinModuleFileName = Path.Combine(_runtimeEnvironment.InstallationPath, "Common.dll");
				// The product version is taken from Common.dll in the installation folder; an
				// empty value is reported as undetected.
				string commonBinFileProductVersion = FileVersionInfo.GetVersionInfo(commonBinModuleFileName).ProductVersion;

				contentBuilder
					.AppendLineFormat("The Product Version of Daldario Security for Microsoft Exchange Server {0}.",
						String.IsNullOrEmpty(commonBinFileProductVersion) ? "could not be detected." : "is " + commonBinFileProductVersion)
					.AppendLineFormat("The Product's service runs under this account: {0}", GetProductServiceStartName())
					.AppendLine()
					.AppendLineFormat("RENVILIA Default Log Folder is: {0}", _runtimeEnvironment.DefaultLogPath)
					.AppendLineFormat("RENVILIA Configurable Log Folder is: {0}", _runtimeEnvironment.ConfigurableLogPath);
			}
			else
			{
				contentBuilder.AppendLine("Daldario Security for Microsoft Exchange Server is not installed.");
			}
		}

		private static string GetProductServiceStartName()
		{
			var serviceManager = new ServiceManager(ProductServiceName);
			string serviceLogin;
			// A missing service gives an explanatory message rather than an exception.
			if (!serviceManager.TryGetServiceAccountLogin(out serviceLogin))
			{
				return string.Format("Could not find Service '{0}'. Possible reasons: the product is not installed on this system or the Service name has changed and InfoCollector needs to be recompiled with the correct service name.", ProductServiceName);
			}
			return serviceLogin;
		}
	}
}
