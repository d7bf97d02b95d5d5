using System;
using Enterprise.Common.Threading;

namespace Enterprise.Common.Ui
{
    /// <summary>
    /// Runs jobs on the user interface's thread.
    /// </summary>
    public interface IUiJobExecuter : IJobExecuter
    {
        /// <summary>Runs the action on the user interface's thread and returns once it has run.</summary>
        void Await(Action action);

        /// <summary>Queues the action on the user interface's thread and returns what waits until it has run.</summary>
        Action GetJobAwaiter(Action action);
    }
}
