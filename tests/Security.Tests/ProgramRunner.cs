using System;
using System.Diagnostics;
using System.IO;

namespace Security.Tests
{
    /// <summary>
    /// Copies the built program to a new folder and runs it there under Mono.
    /// </summary>
    internal static class ProgramRunner
    {
        internal sealed class Result
        {
            public int ExitCode;
            public string StandardOutput;
            public string ErrorOutput;

            public override string ToString()
            {
                return "exit code " + ExitCode + "\n" + StandardOutput + "\n" + ErrorOutput;
            }
        }

        public static string CopyProgramToNewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "infocollector-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string built = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string name in new[] { "RenviliaInfoCollector.exe", "Security.dll", "Stubs.dll" })
            {
                File.Copy(Path.Combine(built, name), Path.Combine(folder, name));
            }
            return folder;
        }

        public static Result Run(string folder, string arguments)
        {
            var startInfo = new ProcessStartInfo("mono", "RenviliaInfoCollector.exe " + arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(startInfo))
            {
                var standardOutput = process.StandardOutput.ReadToEndAsync();
                var errorOutput = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(300000))
                {
                    process.Kill();
                    throw new TimeoutException("The program did not end within 5 minutes.");
                }
                process.WaitForExit();
                return new Result { ExitCode = process.ExitCode, StandardOutput = standardOutput.Result, ErrorOutput = errorOutput.Result };
            }
        }
    }
}
