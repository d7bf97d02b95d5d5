using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The test classes run one after another: run side by side under Mono, methods now and then fail to compile
// ("Method has zero rva") while another thread loads the same assemblies.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Runs the built program under Mono the way the README starts it: through stubs/machine/start.sh, on the
    /// machine that stubs/machine/setup.sh seeds (once a test run), from a folder that holds the exe alone, with its settings.
    /// </summary>
    internal static class ProgramRunner
    {
        private static readonly Lazy<string> Repository = new Lazy<string>(SeedMachine);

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
            foreach (string name in new[] { "RenviliaInfoCollector.exe", "RenviliaInfoCollector.exe.config" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(folder, name));
            }
            return folder;
        }

        public static Result Run(string folder, string arguments)
        {
            var startInfo = new ProcessStartInfo(Path.Combine(Repository.Value, "stubs", "machine", "start.sh"), arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["INFOCOLLECTOR_EXE"] = Path.Combine(folder, "RenviliaInfoCollector.exe");
            return Execute(startInfo);
        }

        /// <summary>
        /// Seeds the machine, for a test that runs the program's code in its own process.
        /// </summary>
        public static void SeedMachineOnce()
        {
            Assert.NotNull(Repository.Value);
        }

        private static string SeedMachine()
        {
            string repository = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repository, "stubs", "machine", "setup.sh")))
            {
                repository = Path.GetDirectoryName(repository.TrimEnd(Path.DirectorySeparatorChar));
            }
            Result setup = Execute(new ProcessStartInfo(Path.Combine(repository, "stubs", "machine", "setup.sh"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            if (setup.ExitCode != 0)
            {
                throw new InvalidOperationException("stubs/machine/setup.sh failed: " + setup);
            }
            return repository;
        }

        private static Result Execute(ProcessStartInfo startInfo)
        {
            using (Process process = Process.Start(startInfo))
            {
                var standardOutput = process.StandardOutput.ReadToEndAsync();
                var errorOutput = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(300000))
                {
                    process.Kill();
                    throw new TimeoutException(startInfo.FileName + " did not end within 5 minutes.");
                }
                process.WaitForExit();
                return new Result { ExitCode = process.ExitCode, StandardOutput = standardOutput.Result, ErrorOutput = errorOutput.Result };
            }
        }
    }
}
