/*
 * Runs one action on a background executer and reports its outcome on the user interface's
 * executer: the completion callback after a normal return, or the failure callback with the caught
 * exception.
 */
using System;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// Runs its action on the background executer, then its completion, or its failure with the exception, on the
    /// user interface's executer.
    /// </summary>
    public sealed class AsyncCommandExecuter : IAsyncCommandExecuter
    {
        private readonly Action _action;
        private readonly IJobExecuter _backgroundExecuter;
        private readonly IUiJobExecuter _uiJobExecuter;

        public AsyncCommandExecuter(Action action, IJobExecuter backgroundExecuter, IUiJobExecuter uiJobExecuter)
        {
            _action = action;
            _backgroundExecuter = backgroundExecuter;
            _uiJobExecuter = uiJobExecuter;
        }

        public void Execute(Action onCompleted, Action<Exception> onFailed)
        {
            _backgroundExecuter.Add(() =>
            {
                try
                {
                    _action();
                }
                catch (Exception exception)
                {
                    // The closure carries the caught exception over, so the failure callback gets
                    // it on the UI executer.
                    _uiJobExecuter.Add(() => onFailed(exception));
                    // Returning here keeps the completion callback from also being queued after a
                    // failure.
                    return;
                }
                // This is reached only when the action returned without throwing.
                _uiJobExecuter.Add(onCompleted);
            });
        }
    }
}
