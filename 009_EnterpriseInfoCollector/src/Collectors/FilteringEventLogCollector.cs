/*
 * Exports one Windows event log, optionally narrowed by an XPath query, and stores the export in
 * the archive. The private constructor is reached only through three factories: one selects a
 * provider's records in the Application log, one keeps records newer than a UTC cutoff, and one
 * takes the whole log. At collection time wevtutil writes the export to a random file name inside
 * a temporary directory. Only a zero exit code leads to the file being archived; any other code is
 * logged together with the tool's error and standard output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Enterprise.Common;
using Enterprise.Common.Archiving;
using Enterprise.Common.Logging;
using Enterprise.Common.ProcessUtils;
using Enterprise.Common.Utilities;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  public sealed class FilteringEventLogCollector : InfoCollectorBase<IArchive>
  {
    private FilteringEventLogCollector(string pathInArchive, InfoCollectorLogger logger, string description,
                                       string sourceName, string nameInArchive, string queryText)
      : base(logger)
    {
      _pathInArchive = pathInArchive;
      Description = description;
      _sourceName = sourceName;
      _nameInArchive = nameInArchive;
      _queryText = queryText;
    }

    /// <summary>
    /// The provider name serves as both the XPath filter value and the file name, which is placed
    /// under pathInArchive. For example, provider MySvc gives MySvc.evt inside that folder.
    /// </summary>
    public static FilteringEventLogCollector CreateEventLogSpecificServiceEventsCollector(string pathInArchive, string providerName, InfoCollectorLogger logger)
    {
      return new FilteringEventLogCollector(pathInArchive, logger, "Application EventLog records for service " + providerName, "Application", providerName,
                                            "*[System[Provider[@Name='" + providerName + "']]]");
    }

    /// <summary>
    /// The cutoff is formatted with the sortable "s" pattern, which carries no time zone marker, so
    /// the caller must supply a UTC date. An empty pathInArchive makes Path.Combine return just the
    /// name, so the file goes to the archive root, for example System.evt for source System.
    /// </summary>
    public static FilteringEventLogCollector CreateTimeBasedFilteringEventLogCollectorForSource(string source, DateTime minimalCreationUtcDate,
                                                                                                InfoCollectorLogger logger)
    {
      return new FilteringEventLogCollector("", logger, source + " EventLog records", source, source,
                                            string.Format("*[System[TimeCreated[@SystemTime > '{0:s}']]]", minimalCreationUtcDate));
    }

    public static FilteringEventLogCollector CreateFilteringEventLogCollectorForSource(string source,
                                                                                       InfoCollectorLogger logger)
    {
      return new FilteringEventLogCollector("", logger, source + " EventLog records", source, source, string.Empty);
    }

    public override string Description { get; }

    protected override void InternalCollectInto(IArchive archive)
    {
      using (var tempFolder = new TemporaryDirectory())
      {
        var filePath = Path.Combine(tempFolder.Path, Path.GetRandomFileName());
        // A blank or empty query adds no /q: switch; the unfiltered factory relies on this.
        var filterText = _queryText.IsNullOrWhiteSpace() ? string.Empty : " /q:" + QuoteArgument(_queryText);

        const string processPath = "wevtutil.exe";
        ConsoleProcessExecutionResult processResult =
          ProcessUtils.ExecuteConsoleProcess(processPath, "epl " + QuoteArgument(_sourceName) + " " + QuoteArgument(filePath) + filterText);

        if (processResult.ExitCode == 0)
        {
          var nameInArchive = Path.Combine(_pathInArchive, _nameInArchive + ".evt");
          using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
          {
            archive.AddFile(nameInArchive, fileStream);
          }
          Logger.WriteInformation("EventLog " + _nameInArchive + " archived successfully.");
        }
        else
        {
          Logger.WriteError(string.Format("Unable to collect application event log for {0}. Exit code was {1}", _nameInArchive, processResult.ExitCode));
          Logger.WriteError("Error output: " + Environment.NewLine + processResult.ErrorOutput);
          Logger.WriteError("Standard output: " + Environment.NewLine + processResult.StandardOutput);
        }
      }
    }

    /// <summary>
    /// Quotes a value for the Windows command-line parser. Backslashes before a quote are doubled
    /// and the quote gets its own backslash; trailing backslashes are doubled so the closing quote
    /// stays a delimiter. For example, a"b becomes "a\"b", C:\dir\ becomes "C:\dir\\", and null
    /// becomes "".
    /// </summary>
    private static string QuoteArgument(string value)
    {
      var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
      escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
      return "\"" + escaped + "\"";
    }

    private readonly string _pathInArchive;
    private readonly string _sourceName;
    private readonly string _nameInArchive;
    private readonly string _queryText;
  }
}
