using System;
using System.Threading;
using System.Windows.Forms;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.Presentation.Dialogs;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// Runs an operation on a background thread while a modal dialog over the console shows its progress, then,
    /// back on the user interface's thread, runs the action that the operation returned. What the operation throws
    /// goes to the error presenter; an operation that the user left is not waited for, and what it returns or
    /// throws afterwards is dropped.
    /// </summary>
    public sealed class TrackableAsyncOperationPerformer : ITrackableAsyncOperationPerformer
    {
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IGeneralErrorPresenter _errorPresenter;
        private readonly IUiJobExecuter _uiJobExecuter;

        public TrackableAsyncOperationPerformer(IDialogPresenter dialogPresenter, IGeneralErrorPresenter errorPresenter, IUiJobExecuter uiJobExecuter)
        {
            _dialogPresenter = dialogPresenter;
            _errorPresenter = errorPresenter;
            _uiJobExecuter = uiJobExecuter;
        }

        /// <summary>
        /// Returns once the operation is over, or once the user has left it.
        /// </summary>
        public void Execute(AsyncOperation operation)
        {
            var tracker = new OperationTracker { TotalWork = operation.TotalWork, CurrentStageCaption = operation.StartStageText };
            Action completion = null;
            Exception failure = null;
            DialogResult result;
            using (var dialog = new OperationProgressDialog(operation.Caption, tracker, operation.CancellationMode))
            {
                dialog.Shown += (sender, args) => ThreadPool.QueueUserWorkItem(state =>
                {
                    try
                    {
                        completion = operation.Operation(tracker);
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                    }

                    // Back on the user interface's thread through the console's executer (a background worker reports
                    // through the thread's synchronization context, which Mono's Windows Forms sends to the thread of the
                    // process's first control); a dialog that the user left is gone, and Complete does nothing.
                    _uiJobExecuter.Add(new Job(dialog.Complete));
                });

                result = _dialogPresenter.ShowDialog(dialog);
            }

            if (result != DialogResult.OK)
            {
                return;
            }

            if (failure != null)
            {
                _errorPresenter.PresentError(failure);
                return;
            }

            if (completion != null)
            {
                completion();
            }
        }
    }
}
