/*
 * Archives the product's installer log files. The file pattern is the environment's install log
 * name followed by .log and anything after it, matched without regard to case, so the name Setup
 * matches setup.log and Setup.log.old. The search uses the default log folder when its top level
 * holds at least one match; otherwise the whole temp folder tree is searched instead.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  public sealed class InstallationLogCollector : InfoCollectorBase<IArchive>
  {
    public InstallationLogCollector(RuntimeEnvironmentBase runtimeEnvironment, InfoCollectorLogger logger) : base(logger)
    {
      _runtimeEnvironment = runtimeEnvironment;
      var installationFileRegex = new Regex(string.Format(@"^{0}\.log.*", runtimeEnvironment.InstallLogFileName),
                                            RegexOptions.IgnoreCase);
      _installationFileFilter = new FileNamePatternBasedFilesFilter(installationFileRegex);
    }

    public override string Description
    {
      get { return "Installation log"; }
    }

    protected override void InternalCollectInto(IArchive archive)
    {
      var logFolder = CheckDefaultLogFolderContainsInstallationLog() ? _runtimeEnvironment.DefaultLogPath : Path.GetTempPath();
      new FolderFilesCollector(logFolder, SearchOption.AllDirectories, "", _installationFileFilter, Logger).CollectInto(archive);
    }

    private bool CheckDefaultLogFolderContainsInstallationLog()
    {
      // Only the top level of the default folder is checked here, although the later search also
      // walks its subfolders.
      return Directory.Exists(_runtimeEnvironment.DefaultLogPath)
             && _installationFileFilter.Filter(Directory.GetFiles(_runtimeEnvironment.DefaultLogPath)).Any();
    }

    private readonly RuntimeEnvironmentBase _runtimeEnvironment;
    private readonly IFilesFilter _installationFileFilter;
  }
}
