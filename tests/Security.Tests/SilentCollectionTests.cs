using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Runs RenviliaInfoCollector.exe under Mono as a user does, in a folder of its own.
    /// </summary>
    public sealed class SilentCollectionTests
    {
        [Fact]
        public void SilentRunLeavesTheThreeArchivesAndTheLog()
        {
            string folder = ProgramRunner.CopyProgramToNewFolder();

            ProgramRunner.Result result = ProgramRunner.Run(folder, "/silent");

            Assert.True(result.ExitCode == 0, result.ToString());
            Assert.Contains("Process completed", result.StandardOutput);
            foreach (string part in new[] { "GeneralInfo", "ProductLogs", "Dumps" })
            {
                using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(folder, "RENVILIA-Info-" + part + ".zip")))
                {
                    Assert.NotEmpty(archive.Entries);
                }
            }
            using (ZipArchive general = ZipFile.OpenRead(Path.Combine(folder, "RENVILIA-Info-GeneralInfo.zip")))
            {
                Assert.Contains(general.Entries, entry => entry.FullName == "InfoCollector.log");
            }
            Assert.True(File.Exists(Path.Combine(folder, "InfoCollector.log")));
        }

        [Fact]
        public void UnwritableArchivePathEndsTheRunWithAFailure()
        {
            string folder = ProgramRunner.CopyProgramToNewFolder();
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

            ProgramRunner.Result result = ProgramRunner.Run(folder, "/silent /log-days-limit " + limit);

            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Critical exception occured", result.ErrorOutput);
            Assert.False(Directory.GetFiles(folder, "*.zip").Any());
        }
    }
}
