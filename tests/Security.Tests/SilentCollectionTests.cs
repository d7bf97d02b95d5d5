/*
 * Runs the collector program in its silent mode through ProgramRunner, each time from a fresh copy
 * in its own folder. It then checks the exit code, the console output and the zip archives the run
 * leaves beside the program. The archives are named "RENVILIA-Info-" plus a part name and opened
 * with System.IO.Compression. Failing runs are checked for exit code 1, their message, and, when
 * the log-days limit is wrong, for no archives at all.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Runs RenviliaInfoCollector.exe under Mono as a user does, alone in a folder of its own, with the LDAP
    /// stand-in of Active Directory started (stubs/ldap/start.sh).
    /// </summary>
    public sealed class SilentCollectionTests
    {
        [Fact]
        public void SilentRunFillsTheThreeArchivesFromTheMachine()
        {
            // A fresh copy keeps archives from other runs out of this folder.
            string folder = ProgramRunner.CopyProgramToNewFolder();

            ProgramRunner.Result result = ProgramRunner.Run(folder, "/silent");

            // result.ToString() is the failure message, so a failing run shows what the program
            // printed.
            Assert.True(result.ExitCode == 0, result.ToString());
            Assert.Contains("Process completed", result.StandardOutput);
            Assert.True(File.Exists(Path.Combine(folder, "InfoCollector.log")));
            AssertEntries(folder, "GeneralInfo", "NetworkInformation.txt", "kseinstall.log", "SystemInformation.nfo",
                "Application.evt", "System.evt", "Daldario Event Log.evt", "RENVILIA.evt", "KSCM8.evt",
                "Daldario Security for Exchange Servers.evt", "ExchangeRegistry.reg", "EnvironmentInfo.txt",
                "FileSubsets/Logging.config", "FileSubsets/Notifications.config", "InfoCollector.log",
                "ADSubsets/RENVILIAGlobal/IDlpScanningSettings_8.0.config", "ADSubsets/RENVILIAProfiles/Default/IExchangeAuthenticationLoginSubset.config");
            AssertEntries(folder, "ProductLogs", "kseinstall.log", "KSCM8.log", "KSCM8.1.zip", "Statistics.csv", "ScanLogic.log");
            AssertEntries(folder, "Dumps", "KSCM8.dmp", "FrameworkLibraries/x86/v4.0.30319/mscordacwks.dll",
                "FrameworkLibraries/x64/v4.0.30319/mscordacwks.dll");

            string environment = ReadEntry(folder, "GeneralInfo", "EnvironmentInfo.txt");
            Assert.Contains("MMC Version: 3.0", environment);
            Assert.Contains("MailboxRole:\t15.1.2507.6", environment);
            Assert.Contains("Number of Mailboxes: 3", environment);
            Assert.Contains("is 8.0.4012.0.", environment);
            Assert.Contains("runs under this account: LocalSystem", environment);
            Assert.Contains("Permissions for the Active Directory Exchange entries:", environment);
            Assert.Contains("\"ConfiguredVersion\"=\"15.1.2507.6\"", ReadEntry(folder, "GeneralInfo", "ExchangeRegistry.reg"));
            // The Application export must leave this old entry out, while the product's own export
            // below must keep its failure entry.
            Assert.DoesNotContain("Old event.", ReadEntry(folder, "GeneralInfo", "Application.evt"));
            Assert.Contains("Update failed.", ReadEntry(folder, "GeneralInfo", "KSCM8.evt"));
        }

        /// <summary>
        /// The archive holds these entries, and beside them only notes of folders with no matching files.
        /// </summary>
        private static void AssertEntries(string folder, string part, params string[] expected)
        {
            using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(folder, "RENVILIA-Info-" + part + ".zip")))
            {
                // Any entry whose full name starts with "files-not-found" is dropped before
                // comparing.
                string[] names = archive.Entries.Select(entry => entry.FullName).Where(name => !name.StartsWith("files-not-found")).ToArray();
                // Both sides are sorted, so entry order does not matter, but a missing, extra or
                // duplicated entry still fails.
                Assert.Equal(expected.OrderBy(name => name), names.OrderBy(name => name));
            }
        }

        private static string ReadEntry(string folder, string part, string name)
        {
            using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(folder, "RENVILIA-Info-" + part + ".zip")))
            using (var reader = new StreamReader(archive.GetEntry(name).Open()))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void UnwritableArchivePathEndsTheRunWithAFailure()
        {
            string folder = ProgramRunner.CopyProgramToNewFolder();
            // A folder with the archive's name stops the program from creating that file.
            Directory.CreateDirectory(Path.Combine(folder, "RENVILIA-Info-GeneralInfo.zip"));

            ProgramRunner.Result result = ProgramRunner.Run(folder, "/silent");

            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Cannot write to specified path", result.StandardOutput);
        }

        [Theory]
        [InlineData("0")]
        [InlineData("x")]
        public void WrongLogDaysLimitIsACriticalError(string limit)
        {
            string folder = ProgramRunner.CopyProgramToNewFolder();

            // Both "0" and a limit that is not a number must stop the run.
            ProgramRunner.Result result = ProgramRunner.Run(folder, "/silent /log-days-limit " + limit);

            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Critical exception occured", result.ErrorOutput);
            // The wrong argument ends the run before any archive is written.
            Assert.False(Directory.GetFiles(folder, "*.zip").Any());
        }
    }
}
