/*
 * Checks the rules behind the collected archives: how command-line arguments become settings, how
 * file filters select by name and by modification time, how folder collectors name archive entries
 * and record folders with no matching files, and how file-system rights are turned into text. Each
 * test gets its own temporary folder, created in the constructor and deleted with its contents in
 * Dispose. MakeFile writes a file there and then sets its last-write time, so that age-based
 * filters see a chosen age.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Text;
using System.Text.RegularExpressions;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The rules that the collected archives rest on: the command line, which files are taken, the names of
    /// the archive entries and the names of permissions.
    /// </summary>
    public sealed class InfoCollectorRulesTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps parallel or repeated runs from sharing files; xUnit builds
        /// a new instance for each test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));

        public InfoCollectorRulesTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Recursive delete, since tests create subfolders and archives.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CommandLineArgumentsAreParsed()
        {
            // "P" is the prefix of the archive names; the option's value is the token after it.
            var settings = new InfoCollectorSettings(new[] { "/SILENT", "/log-days-limit", "7" }, "P");
            Assert.True(settings.IsSilentMode);
            Assert.Equal(7, settings.ProductLogsMaxDaysLimit);
            // The dumps archive lies in the archive folder and is named with the prefix and
            // "-Dumps.zip".
            Assert.Equal(Path.Combine(settings.ArchiveFolder, "P-Dumps.zip"), settings.DumpsArchivePath);

            var interactive = new InfoCollectorSettings(new string[0], "P");
            Assert.False(interactive.IsSilentMode);
            // Without the option the log age limit defaults to 28 days.
            Assert.Equal(28, interactive.ProductLogsMaxDaysLimit);

            // A bare "silent" is rejected, the option with no value following it gives a
            // FormatException, and a negative limit is rejected.
            Assert.Throws<ArgumentException>(() => new InfoCollectorSettings(new[] { "silent" }, "P"));
            Assert.Throws<FormatException>(() => new InfoCollectorSettings(new[] { "/log-days-limit" }, "P"));
            Assert.Throws<ArgumentException>(() => new InfoCollectorSettings(new[] { "/log-days-limit", "-1" }, "P"));
        }

        [Fact]
        public void FilesAreSelectedByNamePatternAndAge()
        {
            // Ages relative to now: one day, forty days and zero days; the last two names carry
            // ".log" but end differently.
            string recentLog = MakeFile("Recent.LOG", DateTime.UtcNow.AddDays(-1));
            string oldLog = MakeFile("Old.log", DateTime.UtcNow.AddDays(-40));
            string textFile = MakeFile("Recent.log.txt", DateTime.UtcNow);
            string installationLog = MakeFile("kseinstall.log.1", DateTime.UtcNow);
            string[] files = { recentLog, oldLog, textFile, installationLog };

            var logFiles = FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".log");
            // The extension must end the name but its case is ignored, so Recent.LOG passes;
            // results keep the input order.
            Assert.Equal(new[] { recentLog, oldLog }, logFiles.Filter(files));

            var recentFiles = new ModificationTimeBasedFilesFilter(DateTime.UtcNow.AddDays(-28));
            // The aggregator keeps only files accepted by both filters; the 28-day cutoff drops
            // Old.log at forty days.
            Assert.Equal(new[] { recentLog }, new FilesFilterAggregator(recentFiles, logFiles).Filter(files));

            // Anchored at the start with any suffix, so only the numbered installation log
            // matches.
            var installationLogs = new FileNamePatternBasedFilesFilter(new Regex(@"^kseinstall\.log.*", RegexOptions.IgnoreCase));
            Assert.Equal(new[] { installationLog }, installationLogs.Filter(files));

            // The exact name matches regardless of case, so "recent.log" selects Recent.LOG.
            var exactName = FileNamePatternBasedFilesFilter.CreateFileNameWithExtensionBasedFilesFilter("recent.log");
            Assert.Equal(new[] { recentLog }, exactName.Filter(files));
        }

        [Fact]
        public void ArchiveEntriesAreNamedByFolderAndMadeUnique()
        {
            MakeFile(Path.Combine("sub", "a.dll"), DateTime.UtcNow);
            string archivePath = Path.Combine(_folder, "out.zip");
            var factory = new ZipArchiveFactory();

            using (IArchive archive = factory.OpenWrite(archivePath))
            {
                // The backslash in the target folder becomes a forward slash in the entry path
                // "Libraries/x86/a.dll".
                new FolderFilesCollector(Path.Combine(_folder, "sub"), SearchOption.AllDirectories, @"Libraries\x86",
                    FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".dll"), new InfoCollectorLogger(Path.Combine(_folder, "1.log"))).CollectInto(archive);
                // A folder that does not exist adds a "files-not-found.txt" entry instead of
                // throwing.
                new FolderFilesCollector(Path.Combine(_folder, "missing"), SearchOption.TopDirectoryOnly, "",
                    FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".log"), new InfoCollectorLogger(Path.Combine(_folder, "2.log"))).CollectInto(archive);
            }
            // Reopening the same path keeps the earlier entries; sub has no top-level .log, so a
            // second not-found note is added.
            using (IArchive archive = factory.OpenWrite(archivePath))
            {
                new FolderFilesCollector(Path.Combine(_folder, "sub"), SearchOption.TopDirectoryOnly, "",
                    FileNamePatternBasedFilesFilter.CreateFileExtensionBasedFilesFilter(".log"), new InfoCollectorLogger(Path.Combine(_folder, "3.log"))).CollectInto(archive);
            }

            using (ZipArchive zip = ZipFile.OpenRead(archivePath))
            {
                // The repeated note is renamed with "_2" because its name is already taken;
                // entries appear in the order added.
                Assert.Equal(new[] { "Libraries/x86/a.dll", "files-not-found.txt", "files-not-found_2.txt" },
                    zip.Entries.Select(entry => entry.FullName));
            }
        }

        /// <summary>
        /// The hex case expects the names followed by a trailing space, and the last case adds a
        /// sentence for bits with no name.
        /// </summary>
        [Theory]
        [InlineData(FileSystemRights.FullControl, "FullControl")]
        [InlineData(unchecked((FileSystemRights)0x80010000), "Delete GenericRead ")]
        [InlineData(FileSystemRights.Synchronize | FileSystemRights.ReadData, "Synchronize There are custom permission bits")]
        public void PermissionsAreNamedByTheirBits(FileSystemRights rights, string expectedNames)
        {
            // The private static method is found by its name as written; if it is renamed,
            // GetMethod returns null and Invoke throws.
            MethodInfo collect = typeof(ProductInstallationFolderPermissionsCollector).GetMethod("CollectFilePermition", BindingFlags.NonPublic | BindingFlags.Static);
            var text = new StringBuilder();

            collect.Invoke(null, new object[] { rights, text });

            // Only the first line is compared, whatever the method appends after it.
            Assert.Equal(expectedNames, text.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None)[0]);
        }

        private string MakeFile(string name, DateTime lastWriteTimeUtc)
        {
            string path = Path.Combine(_folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, name);
            // Set after writing, since the write itself updates the time.
            File.SetLastWriteTimeUtc(path, lastWriteTimeUtc);
            return path;
        }
    }
}
