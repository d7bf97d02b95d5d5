using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace Enterprise.Common.ProcessUtils
{
    /// <summary>
    /// Runs console programs without a window and collects what they print.
    /// </summary>
    public static class ProcessUtils
    {
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromMinutes(5);

        public static ConsoleProcessExecutionResult ExecuteConsoleProcess(string fileName, string arguments)
        {
            return ExecuteConsoleProcess(fileName, arguments, DefaultTimeout);
        }

        /// <summary>
        /// Waits for the process at most the timeout (<see cref="TimeSpan.MaxValue"/> waits for ever); a
        /// process still running then is killed and <see cref="TimeoutException"/> is thrown. Each output
        /// is cut to at most maximumOutputLength characters.
        /// </summary>
        public static ConsoleProcessExecutionResult ExecuteConsoleProcess(string fileName, string arguments, TimeSpan timeout, int maximumOutputLength = int.MaxValue)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };

            using (Process process = Process.Start(startInfo))
            {
                Task<string> standardOutput = process.StandardOutput.ReadToEndAsync();
                Task<string> errorOutput = process.StandardError.ReadToEndAsync();

                int timeoutMilliseconds = timeout >= TimeSpan.FromMilliseconds(int.MaxValue) ? -1 : (int)timeout.TotalMilliseconds;
                if (!process.WaitForExit(timeoutMilliseconds))
                {
                    process.Kill();
                    throw new TimeoutException(string.Format("The process {0} {1} did not finish within {2}.", fileName, arguments, timeout));
                }
                process.WaitForExit();

                return new ConsoleProcessExecutionResult(process.ExitCode,
                    Truncate(standardOutput.Result, maximumOutputLength),
                    Truncate(errorOutput.Result, maximumOutputLength));
            }
        }

        private static string Truncate(string text, int maximumLength)
        {
            return text.Length > maximumLength ? text.Substring(0, maximumLength) : text;
        }
    }
}
