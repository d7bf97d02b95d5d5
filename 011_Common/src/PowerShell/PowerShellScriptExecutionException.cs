/*
 * Builds a failure message with the executable path and command line on an indented line, followed
 * by the process result's text.
 */
using System;
using Enterprise.Common.ProcessUtils;

namespace Common.PowerShell
{
	public sealed class PowerShellScriptExecutionException : Exception
	{
		public PowerShellScriptExecutionException(string fileName, string commandLine, ConsoleProcessExecutionResult executionResult)
			: base(string.Format("Executing command{0}\t{1} {2}{0}failed {3}", Environment.NewLine, fileName, commandLine, executionResult))
		{
		}
	}
}
