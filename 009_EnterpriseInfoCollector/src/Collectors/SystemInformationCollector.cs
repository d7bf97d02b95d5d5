/*
 * Runs msinfo32.exe to write a system information file into a temporary directory, then adds that
 * file to the archive as SystemInformation.nfo.
 */
using System.IO;

using Enterprise.Common.ProcessUtils;
using Enterprise.Common.Utilities;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
	public sealed class SystemInformationCollector : InfoCollectorBase<Common.Archiving.IArchive>
	{
		public SystemInformationCollector(InfoCollectorLogger logger) : base(logger)
		{}

		public override string Description
		{
			get { return "System information"; }
		}

		protected override void InternalCollectInto(Common.Archiving.IArchive archive)
		{
			const int MaximumAllowedOutputLength = 64 * 1024;
			var msinfo32Timeout = System.TimeSpan.FromMinutes(15);

			using (var temporaryDirectory = new TemporaryDirectory())
			{
				var systemInformationFilePath = Path.Combine(temporaryDirectory.Path, Path.GetRandomFileName());

				string commandLineArguments = string.Format("{0} \"{1}\"", "/nfo", systemInformationFilePath);
				
				// The run is allowed up to 15 minutes, and its console output is capped at 65536.
				// The result is not inspected, so success shows only in whether the file exists;
				// FileMode.Open throws FileNotFoundException if it does not.
				ProcessUtils.ExecuteConsoleProcess("msinfo32.exe", commandLineArguments, msinfo32Timeout, MaximumAllowedOutputLength);

				using (var msinfo32OutputStream = new FileStream(systemInformationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					archive.AddFile("SystemInformation.nfo", msinfo32OutputStream);
				}
			}
		}
	}
}
