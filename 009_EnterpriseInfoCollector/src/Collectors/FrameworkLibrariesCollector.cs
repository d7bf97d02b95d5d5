/*
 * Copies mscordacwks.dll files from both .NET Framework install trees into the archive, keeping
 * the 32-bit and 64-bit copies in separate archive folders. Both roots are derived from the single
 * InstallRoot registry value. Whichever form that value has, the 32-bit root is the path without a
 * trailing "64" and the 64-bit root is the path with it. A tree that does not exist on disk is
 * skipped.
 */
using System.IO;
using Enterprise.Common;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector.Services;
using Microsoft.Win32;

namespace Enterprise.InfoCollector.Collectors
{
  public sealed class FrameworkLibrariesCollector : InfoCollectorBase<IArchive>
  {
    private const string Framework64Postfix = "64";

    public FrameworkLibrariesCollector(InfoCollectorLogger logger)
      : base(logger)
    {
    }

    public override string Description
    {
      get { return "Framework Libraries"; }
    }

    protected override void InternalCollectInto(IArchive archive)
    {
      var installRoot32 = GetFrameworkInstallRoot32();
      if (Directory.Exists(installRoot32))
      {
        FolderFilesCollector librariesCollector = CreateLibrariesCollector(installRoot32, @"FrameworkLibraries\x86");
        librariesCollector.CollectInto(archive);
      }

      var installRoot64 = GetFrameworkInstallRoot64();
      if (Directory.Exists(installRoot64))
      {
        FolderFilesCollector x64LibrariesCollector = CreateLibrariesCollector(installRoot64, @"FrameworkLibraries\x64");
        x64LibrariesCollector.CollectInto(archive);
      }
    }

    private FolderFilesCollector CreateLibrariesCollector(string frameworkInstallRoot, string folderInArchive)
    {
      // Searches the root and all its subdirectories for files matching the name mscordacwks.dll.
      return new FolderFilesCollector(frameworkInstallRoot, SearchOption.AllDirectories, folderInArchive,
                                      FileNamePatternBasedFilesFilter.CreateFileNameWithExtensionBasedFilesFilter("mscordacwks.dll"), Logger);
    }

    /// <summary>
    /// Example: a root ending in Framework64 yields the same path ending in Framework, and a root
    /// ending in Framework is returned unchanged.
    /// </summary>
    private static string GetFrameworkInstallRoot32()
    {
      var frameworkInstallRoot = GetFrameworkInstallRoot();
      if (!frameworkInstallRoot.EndsWith(Framework64Postfix))
      {
        return frameworkInstallRoot;
      }

      return frameworkInstallRoot.Substring(0, frameworkInstallRoot.Length - Framework64Postfix.Length);
    }

    private static string GetFrameworkInstallRoot64()
    {
      var frameworkInstallRoot = GetFrameworkInstallRoot();
      if (!frameworkInstallRoot.EndsWith(Framework64Postfix))
      {
        return frameworkInstallRoot + Framework64Postfix;
      }

      return frameworkInstallRoot;
    }

    private static string GetFrameworkInstallRoot()
    {
      var frameworkKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\.NetFramework", false);
      var installRoot = frameworkKey.GetValue("InstallRoot");

      // Trailing separators are trimmed first so the EndsWith checks see the folder name; for
      // example ...\Framework\ becomes ...\Framework.
      return installRoot.ToString().TrimEnd(Path.DirectorySeparatorChar);
    }
  }
}
