/*
 * Wraps another component logger, passing each message on with a fixed prefix joined in front and
 * the severity unchanged.
 */
namespace Enterprise.Logging
{
  using Common.Logging;

  /// <summary>
  /// Puts the prefix before every message written to the base logger.
  /// </summary>
  public class PrefixingComponentLogger : IComponentLogger
  {
    private readonly IComponentLogger _baseLogger;
    private readonly string _prefix;

    public PrefixingComponentLogger(IComponentLogger baseLogger, string prefix)
    {
      _baseLogger = baseLogger;
      _prefix = prefix;
    }

    public void Write(EventSeverity severity, string eventMessage)
    {
      _baseLogger.Write(severity, GetPrefixedLogMessage(eventMessage));
    }

    /// <summary>
    /// Plain concatenation with no separator: prefix "Scan: " and message "done" give "Scan: done";
    /// a null prefix or message counts as empty.
    /// </summary>
    protected string GetPrefixedLogMessage(string eventMessage)
    {
      return _prefix + eventMessage;
    }
  }
}
