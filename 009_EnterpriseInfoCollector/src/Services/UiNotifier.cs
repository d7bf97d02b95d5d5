/*
 * Turns collection progress into callbacks for the UI. When a synchronization context is given,
 * each callback goes through its Send, which runs the callback on that context and waits until it
 * finishes. Without a context the callbacks run directly on the calling thread. Each task start
 * becomes a percentage of the task count, and finishing reports 100 percent before the finished
 * callback runs.
 */
using System;
using System.Threading;
using Enterprise.Common;
using Enterprise.Common.Logging;

namespace Enterprise.InfoCollector.Services
{
  public sealed class UiNotifier
  {
    public UiNotifier([NullIsOk] SynchronizationContext callerSynchronizationContext,
                      Action notifyOperationFinished,
                      Action<OperationProgressChangedEventArgs> notifyOperationProgressChanged,
                      IComponentLogger logger)
    {
      _logger = logger;
      _notifyOperationFinished = notifyOperationFinished;
      _notifyOperationProgressChanged = notifyOperationProgressChanged;
      _callInSynchronizationContext = (callerSynchronizationContext != null) ?
        (Action<Action>) (action => callerSynchronizationContext.Send(state => action(), null)) :
        (action => action());
    }

    public void NotifyOperationFinished()
    {
      _logger.WriteInformation("Finish information collecting.");
      NotifyProgressChanged(100, "Operation finalization...");

      _callInSynchronizationContext(() => _notifyOperationFinished());
    }

    public void NotifyTaskStarted(string collectorDescription, int taskIndex, int tasksCount)
    {
      // Example: task index 3 of 4 gives 3 / 4.0 = 0.75, times 100 = 75. The double cast stops the
      // division from truncating to 0 before the multiplication.
      var progressPercentage = taskIndex / (double) tasksCount * 100;
      NotifyProgressChanged((int)progressPercentage, collectorDescription);
    }

    private void NotifyProgressChanged(int progressPercentage, string currentTaskDescription)
    {
      _callInSynchronizationContext(
                                    () => _notifyOperationProgressChanged(
                                                                          new OperationProgressChangedEventArgs(
                                                                            progressPercentage,
                                                                            currentTaskDescription)));
    }

    private readonly Action _notifyOperationFinished;
    private readonly Action<OperationProgressChangedEventArgs> _notifyOperationProgressChanged;
    private readonly Action<Action> _callInSynchronizationContext;
    private readonly IComponentLogger _logger;
  }
}
