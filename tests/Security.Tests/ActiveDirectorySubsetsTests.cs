using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Runs RenviliaInfoCollector.exe, with its configuration, against the LDAP stand-in for Active
    /// Directory (stubs/ldap/start.sh, which .ci/run starts before the tests), and reads the subsets
    /// that the stand-in holds from the GeneralInfo archive.
    /// </summary>
    public sealed class ActiveDirectorySubsetsTests
    {
        [Fact]
        public void SubsetsInActiveDirectoryAreCollectedAsFormattedXmlAndSensitiveOnesAreLeftOut()
        {
            string folder = ProgramRunner.CopyProgramToNewFolder();

            ProgramRunner.Result result = ProgramRunner.Run(folder, "/silent");

            Assert.True(result.ExitCode == 0, result.ToString());
            using (ZipArchive general = ZipFile.OpenRead(Path.Combine(folder, "RENVILIA-Info-GeneralInfo.zip")))
            {
                string[] subsets = general.Entries.Select(entry => entry.FullName).Where(name => name.StartsWith("ADSubsets/")).ToArray();
                // The folders are the containers below the product's container, in a domain of three
                // DC parts; the password subset and the items of the password list are sensitive.
                Assert.Equal(new[]
                {
                    "ADSubsets/RENVILIAGlobal/IDlpScanningSettings_8.0.config",
                    "ADSubsets/RENVILIAProfiles/Default/IExchangeAuthenticationLoginSubset.config"
                }, subsets.OrderBy(name => name));
                using (var reader = new StreamReader(general.GetEntry("ADSubsets/RENVILIAGlobal/IDlpScanningSettings_8.0.config").Open()))
                {
                    // Stored as UTF-16 with a byte-order mark, with letters outside ASCII.
                    Assert.Equal(
                        "<IDlpScanningSettings>\n  <Enabled>true</Enabled>\n  <Comment>Größe ≤ 10 МБ</Comment>\n</IDlpScanningSettings>",
                        reader.ReadToEnd().Replace("\r\n", "\n"));
                }
            }
        }
    }
}
