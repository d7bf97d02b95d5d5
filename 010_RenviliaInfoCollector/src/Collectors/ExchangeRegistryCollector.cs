using System.IO;
using Enterprise.Common.Archiving;
using Enterprise.Common.Logging;
using Enterprise.Common.ProcessUtils;
using Enterprise.Common.Utilities;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;

namespace Renvilia.InfoCollector.Collectors
{
	/// <summary>
	/// The collector that exports Exchange Server registry values and puts them to a reg file.
	/// </summary>
	public class ExchangeRegistryCollector : InfoCollectorBase<IArchive>
	{
		private const string ExchangeRegistryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\ExchangeServer";

		/// <summary>
		/// Creates a new instance of the <see cref="ExchangeRegistryCollector"/> class.
		/// </summary>
		public ExchangeRegistryCollector(InfoCollectorLogger logger)
			: base(logger)
		{
		}

		/// <summary>
		/// Gets the description of this log collector for debug purpose.
		/// </summary>
		public override string Description
		{
			get
			{
				return "Exchange registry keys";
			}
		}

		/// <summary>
		/// Collects the Windows registry keys with reg export.
		/// </summary>
		protected override void InternalCollectInto(IArchive archive)
		{
			using (var temporaryDirectory = new TemporaryDirectory())
			{
				// The file name is random, so a file exists only if regedit wrote one.
				string registryFilePath = Path.Combine(temporaryDirectory.Path, Path.GetRandomFileName());
				ConsoleProcessExecutionResult collectResult = ProcessUtils.ExecuteConsoleProcess("regedit.exe",
					"/e \"" + registryFilePath + "\" " + ExchangeRegistryPath);
				// A non-zero exit code fails the collector and carries regedit's error output.
				Enterprise.Common.Guard.CheckTrue(collectResult.ExitCode == 0, collectResult.ErrorOutput);
				// Checking for the file after a zero exit code turns a missing Exchange key into a
				// note in the log rather than an error.
				if (!File.Exists(registryFilePath))
				{
					Logger.WriteInformation("There were no signs of Exchange Server values in Windows Registry.");
					Logger.WriteInformation("ExchangeRegistry.reg will be absent in the archive.");
					return;
				}
				// The file is added while the temporary directory still exists, before the using
				// block deletes it.
				using (var fileStream = new FileStream(registryFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					archive.AddFile("ExchangeRegistry.reg", fileStream);
				}
			}
		}
	}
}
