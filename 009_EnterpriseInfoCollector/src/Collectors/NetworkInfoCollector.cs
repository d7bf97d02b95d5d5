/*
 * Produces NetworkInformation.txt, a text report holding the output of ipconfig /all followed by
 * route print. Each command's section opens with a header line naming the command and its
 * arguments, and a blank line separates the two sections.
 */
using System.Text;

using Enterprise.Common.Logging;
using Enterprise.Common.ProcessUtils;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
	public sealed class NetworkInfoCollector : FileWithContentCollectorBase
	{
		public NetworkInfoCollector(InfoCollectorLogger logger) 
			: base(logger)
		{}
		
		public override string Description
		{
			get { return "Network information"; }
		}

		protected override string NameInArchive
		{
			get { return "NetworkInformation.txt"; }
		}

		protected override void CollectContent(StringBuilder contentBuilder)
		{
			CollectProcessOutput("ipconfig.exe", "/all", contentBuilder);
			
			contentBuilder.AppendLine();

			CollectProcessOutput("route.exe", "print", contentBuilder);
		}

		private void CollectProcessOutput(string processName, string commandLineArguments, StringBuilder contentBuilder)
		{
			contentBuilder.AppendLineFormat("{0} {1} result:", processName, commandLineArguments);

			var executionResult = ProcessUtils.ExecuteConsoleProcess(processName, commandLineArguments);

			// A non-zero exit code is logged together with both output streams, but the standard
			// output is still appended below, so the section is kept even for a failed run.
			if (executionResult.ExitCode != 0)
			{
				Logger.WriteError(string.Format("Unable to collect {0}. Exit code was {1}", processName, executionResult.ExitCode));
				Logger.WriteError("Error output: " + System.Environment.NewLine + executionResult.ErrorOutput);
				Logger.WriteError("Standard output: " + System.Environment.NewLine + executionResult.StandardOutput);
			}
			contentBuilder.AppendLine(executionResult.StandardOutput);
		}
	}
}
