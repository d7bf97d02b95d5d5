using System;
using System.Threading;
using System.Windows.Forms;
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

        public TrackableAsyncOperationPerformer(IDialogPresenter dialogPresenter, IGeneralErrorPresenter errorPresenter)
        {
            _dialogPresenter = dialogPresenter;
            _errorPresenter = errorPresenter;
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

                    // Back on the user interface's thread through the dialog itself: a background worker reports through
                    // the thread's synchronization context, which Mono's Windows Forms sends to the thread of the
                    // process's first control.
                    try
                    {
                        dialog.BeginInvoke((Action)dialog.Complete);
                    }
                    catch (InvalidOperationException)
                    {
                        // The user left the operation: the dialog is gone.
                    }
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
