/*
 * Wraps a Logger that fans writes out to the given trace listeners, and drops Verbose messages
 * whose category is not listed in the configured maximum-logging components. Every other severity
 * passes through unchanged. Each category's answer is memoized.
 */
using PostSharp.Aspects;

namespace Enterprise.Logging
{
  using System;
  using Common.Logging;
  using Configuration.Subsets.Logging;
  using Common;
  using Common.ExtensionAlgorithms;
  using Common.Threading;
  using TraceListeners;

  [Concurrent]
  public sealed class ConfigurableLogger : ILogger
  {
    private ILoggerSettingsSubset2 _configuration;
    private ConcurrentMemoizer<string, bool> _isVerboseLoggingEnabledMemoizer = new ConcurrentMemoizer<string, bool>();

    private readonly ILogger _wrappedLogger;

    public ConfigurableLogger(params ITraceListener[] traceListeners)
    {
      _wrappedLogger = new Logger(new AggregateTraceListener(traceListeners), true);
    }

    public ILoggerSettingsSubset2 Configuration
    {
      get
      {
        return _configuration;
      }
      set
      {
        _configuration = value;
        // Replacing the memoizer discards answers cached under the previous settings; without
        // this, a category checked earlier would keep its old result.
        _isVerboseLoggingEnabledMemoizer = new ConcurrentMemoizer<string, bool>();
      }
    }
    
    void ILogger.Write(string message, EventSeverity eventType, string category, int eventId)
    {
      if (MessageShouldBeFiltered(eventType, category))
      {
        return;
      }

      _wrappedLogger.Write(message, eventType, category, eventId);
    }

    private bool MessageShouldBeFiltered(EventSeverity eventType, string category)
    {
      return eventType == EventSeverity.Verbose && !IsVerboseLoggingEnabledForCategory(category);
    }

    private bool IsVerboseLoggingEnabledForCategory(string category)
    {
      // A null Configuration enables verbose output for every category; for example, before any
      // assignment, "Data" passes. The first answer for each category is cached until
      // Configuration is set again.
      return _isVerboseLoggingEnabledMemoizer.GetValue(category, () => Configuration == null || Configuration.MaximumLoggingEnabledComponents.Contains(category));
    }
  }
}
