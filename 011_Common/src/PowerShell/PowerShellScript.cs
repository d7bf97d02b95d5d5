/*
 * Runs PowerShell script text by writing it as UTF-8 to script.ps1 in a temporary directory and
 * launching the system's Windows PowerShell executable with -File pointing at that file. Run is
 * the single entry point. FormatScript lets subclasses add a prefix, MakeCommandLine adds the
 * version switch and the caller's arguments, and ExecuteProcessSilently starts the process and
 * returns its standard output. A run counts as failed when the exit code is nonzero or anything
 * appears on the error stream.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.ProcessUtils;
using Enterprise.Common.Utilities;

namespace Common.PowerShell
{
	public class PowerShellScript
	{
		private readonly IComponentLogger _logger;

		private readonly PowershellVersion _powershellVersion;

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool Wow64EnableWow64FsRedirection(bool redirectionEnabled);

		public PowerShellScript(IComponentLogger logger, PowershellVersion version = PowershellVersion.Default)
		{
			_logger = logger;
			_powershellVersion = version;
		}

		public string Run(string scriptText, [Optional] string arguments)
		{
			using (TemporaryDirectory temporaryDirectory = new TemporaryDirectory())
			{
				string scriptFileName = Path.Combine(temporaryDirectory.Path, "script.ps1");
				string formattedScript = FormatScript(scriptText);
				File.WriteAllText(scriptFileName, formattedScript, Encoding.UTF8);
				string commandLine = MakeCommandLine(scriptFileName, arguments);
				_logger.WriteVerbose("executing powershell script: " + formattedScript);
				_logger.WriteVerbose("powershell command: " + commandLine);
				return ExecuteProcessSilently(commandLine);
			}
		}

		protected virtual string FormatScript(string script)
		{
			return script;
		}

		private string ExecuteProcessSilently(string commandLine)
		{
			try
			{
				// Disables WOW64 file system redirection so that a 32-bit process resolves
				// System32 to the native 64-bit PowerShell. The finally block turns it back on
				// even when execution throws.
				Wow64EnableWow64FsRedirection(redirectionEnabled: false);
				string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
				string powerShellPath = Path.Combine(folderPath, "WindowsPowerShell\\v1.0\\powershell.exe");
				ConsoleProcessExecutionResult consoleProcessExecutionResult = ProcessUtils.ExecuteConsoleProcess(powerShellPath, commandLine, TimeSpan.MaxValue);
				// No timeout is applied. Any non-whitespace text on the error stream fails the
				// run, even when the exit code is 0.
				Guard.CheckTrue(consoleProcessExecutionResult.ExitCode == 0 && consoleProcessExecutionResult.ErrorOutput.IsNullOrWhiteSpace(), () => new PowerShellScriptExecutionException(powerShellPath, commandLine, consoleProcessExecutionResult));
				_logger.WriteInformation("Powershell execution succeeded: " + consoleProcessExecutionResult);
				return consoleProcessExecutionResult.StandardOutput;
			}
			finally
			{
				Wow64EnableWow64FsRedirection(redirectionEnabled: true);
			}
		}

		private string MakeCommandLine(string scriptFileName, string arguments)
		{
			string versionArgument;
			switch (_powershellVersion)
			{
			case PowershellVersion.Default:
				versionArgument = string.Empty;
				break;
			case PowershellVersion.Version2:
				versionArgument = "-ver 2";
				break;
			case PowershellVersion.Version3:
				versionArgument = "-ver 3";
				break;
			default:
				throw new InvalidEnumValueException(_powershellVersion);
			}
			// For Version2 with arguments "-x 1" this yields: -ver 2 -NoProfile -NonInteractive
			// -NoLogo -File "<path>" -x 1. Null arguments concatenate as empty.
			return versionArgument + " -NoProfile -NonInteractive -NoLogo -File \"" + scriptFileName + "\" " + arguments;
		}
	}
}
