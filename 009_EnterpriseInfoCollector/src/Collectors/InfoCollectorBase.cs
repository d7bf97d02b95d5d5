/*
 * Common shell for every collector of one container type. CollectInto logs a blank line and a
 * start message, then runs the subclass's InternalCollectInto. It logs the finish message even
 * when that step throws, and the exception still reaches the caller.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  public abstract class InfoCollectorBase<TContainer> where TContainer: class
  {
    protected InfoCollectorBase(InfoCollectorLogger logger)
    {
      Logger = logger;
    }

    public virtual void CollectInto(TContainer container)
    {
      Logger.WriteInformation(Environment.NewLine);
      Logger.WriteInformation("Started to collect " + Description + ".");
      try
      {
        InternalCollectInto(container);
      }
      finally
      {
        Logger.WriteInformation("Finished to collect " + Description + ".");
      }
    }

    protected InfoCollectorLogger Logger { get; private set; }

    public abstract string Description { get; }

    protected abstract void InternalCollectInto(TContainer container);
  }
}
