using System;
using System.ComponentModel;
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
            using (var worker = new BackgroundWorker())
            {
                worker.DoWork += (sender, args) => args.Result = operation.Operation(tracker);
                // Raised on the user interface's thread, which started the worker.
                worker.RunWorkerCompleted += (sender, args) =>
                {
                    if (args.Error != null)
                    {
                        failure = args.Error;
                    }
                    else
                    {
                        completion = (Action)args.Result;
                    }
                    dialog.Complete();
                };
                dialog.Shown += (sender, args) => worker.RunWorkerAsync();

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
