using System;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    /// <summary>
    /// A background operation: its caption, its work, which returns the action to run on the UI thread once it
    /// is done, and how its progress is shown.
    /// </summary>
    public sealed class AsyncOperation
    {
        public AsyncOperation(string caption, Func<IOperationTracker, Action> operation)
        {
            Caption = caption;
            Operation = operation;
            StartStageText = string.Empty;
        }

        /// <summary>
        /// An operation whose completion runs on the UI thread after the action its work returns.
        /// </summary>
        public AsyncOperation(string caption, Func<IOperationTracker, Action> operation, Action onCompleted)
            : this(caption, tracker =>
            {
                Action apply = operation(tracker);
                return () =>
                {
                    apply();
                    onCompleted();
                };
            })
        {
        }

        public string Caption { get; private set; }

        /// <summary>
        /// The work, run in the background; the action it returns runs on the UI thread.
        /// </summary>
        public Func<IOperationTracker, Action> Operation { get; private set; }

        /// <summary>
        /// The text shown before the operation reports a stage of its own.
        /// </summary>
        public string StartStageText { get; set; }

        public OperationCancellationMode CancellationMode { get; set; }

        /// <summary>
        /// The amount of work that the progress counts to; 0 when the operation does not count it.
        /// </summary>
        public int TotalWork { get; set; }
    }
}
