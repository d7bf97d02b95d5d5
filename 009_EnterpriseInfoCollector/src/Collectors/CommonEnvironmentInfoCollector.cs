/*
 * Writes a block of general machine facts into a text builder: collection time, the collector's
 * own file version, the machine's full name, the OS, the thread and installed cultures, the UAC
 * setting read from the registry, and the MMC version. The MMC version is probed once in the
 * constructor and kept as text. If that probe throws, the exception message takes its place and is
 * logged, so a later collection does not fail on it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  public sealed class CommonEnvironmentInfoCollector : InfoCollectorBase<StringBuilder>
  {
    public CommonEnvironmentInfoCollector(InfoCollectorLogger logger)
      : base(logger)
    {
      try
      {
        _mmcVersionInformation = GetMmcVersionInformation();
      }
      catch(Exception exception)
      {
        _mmcVersionInformation = exception.Message;
        Logger.WriteException(exception);
      }
    }

    public override string Description
    {
      get { return "Common environment information"; }
    }

    /// <summary>
    /// Each fact goes on its own line. When the MMC probe succeeded its text already ends in a
    /// newline, so the last two appends leave blank lines that separate this block from whatever
    /// the next collector writes.
    /// </summary>
    protected override void InternalCollectInto(StringBuilder contentBuilder)
    {
      // The timestamp is UTC, and the offset field prints +00.
      contentBuilder
        .AppendLineFormat("Information collecting started on {0:dd.MM.yyyy HH:mm:ss tt zz}.", DateTimeOffset.UtcNow)
        .AppendLineFormat("Information collecting program version {0}", GetInfoCollectorVersion())
        .AppendLineFormat("Machine FQDN: {0}", HostAndDomainEnvironment.FullMachineName)
        .AppendLineFormat("Operating System: {0} (Version={1})", Environment.OSVersion, Environment.OSVersion.Version)
        .AppendLine("CurrentCulture:")
        .AppendLineFormat("\tCulture: {0}", Thread.CurrentThread.CurrentCulture.Name)
        .AppendLineFormat("\tUICulture: {0}", Thread.CurrentThread.CurrentUICulture.Name)
        .AppendLineFormat("\tInstalledUICulture: {0}", CultureInfo.InstalledUICulture.Name)
        .AppendLine(GetUacState())
        .AppendLine(_mmcVersionInformation)
        .AppendLine();
    }

    private static string GetUacState()
    {
      var uacEnvironment = new UacEnvironment();
      return "According to the registry, UAC is " + (uacEnvironment.IsUacEnabled ? "ENABLED" : "DISABLED") +
             " on this system.";
    }

    private static string GetInfoCollectorVersion()
    {
      // Reads the FileVersion resource of the started executable file, not the assembly version.
      return FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()?.Location).FileVersion;
    }

    /// <summary>
    /// Asks the MMC COM object for its major and minor numbers. An InvalidCastException, raised
    /// when the object does not expose the expected interface, becomes a message instead; other
    /// exceptions reach the constructor's handler. Both results end in a newline, for example "MMC
    /// Version: 3.0" plus a newline when the call reports 3 and 0.
    /// </summary>
    private static string GetMmcVersionInformation()
    {
      var major = 0;
      var minor = 0;

      try
      {
        IMmcVersionInfo iMmcVersionInfo = new MmcVersionInfo();
        iMmcVersionInfo.GetMmcVersion(ref major, ref minor);
      }
      catch (InvalidCastException exception)
      {
        return string.Format("MmcVersionInfo COM interface exception: {0}{1}", exception, Environment.NewLine);
      }

      return string.Format("MMC Version: {0}.{1}{2}", major, minor, Environment.NewLine);
    }

    private readonly string _mmcVersionInformation;
  }
}
