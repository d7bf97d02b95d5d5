using System;
using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.AsyncOperations
{
    public static class TrackableAsyncOperationPerformerExtensions
    {
        /// <summary>
        /// Runs the action as an operation under the caption; nothing is left to run on the user interface's thread
        /// afterwards.
        /// </summary>
        public static void Execute(this ITrackableAsyncOperationPerformer performer, string caption, Action action)
        {
            performer.Execute(caption, () =>
            {
                action();
                return Actions.DoNothing;
            });
        }

        /// <summary>
        /// Runs the action as an operation under the caption; what it returns runs on the user interface's thread
        /// afterwards.
        /// </summary>
        public static void Execute(this ITrackableAsyncOperationPerformer performer, string caption, Func<Action> action)
        {
            performer.Execute(new AsyncOperation(caption, tracker => action()));
        }
    }
}
