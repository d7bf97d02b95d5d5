/*
 * Generic form of the prefixing logger: typed writes go to the same base logger after the message
 * passes through GetPrefixedLogMessage.
 */
using PostSharp.Aspects;

namespace Enterprise.Logging
{
  using Common.Logging;

  public sealed class PrefixingComponentLogger<T> : PrefixingComponentLogger, IComponentLogger<T> where T : struct
  {
    private readonly IComponentLogger<T> _genericBaseLogger;

    public PrefixingComponentLogger(IComponentLogger<T> baseLogger, string prefix) : base(baseLogger, prefix)
    {
      // This is the same instance that is handed to the base constructor, kept here with its
      // generic type so that Write can call the typed overload.
      _genericBaseLogger = baseLogger;
    }

    public void Write(string eventMessage, T eventType)
    {
      _genericBaseLogger.Write(GetPrefixedLogMessage(eventMessage), eventType);
    }
  }
}
