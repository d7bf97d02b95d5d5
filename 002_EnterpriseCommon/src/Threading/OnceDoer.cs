using System;
using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Runs an action the first time it is asked to and never again, whatever the thread.
    /// </summary>
    public sealed class OnceDoer
    {
        private int _done;

        public void DoOnce(Action action)
        {
            if (Interlocked.Exchange(ref _done, 1) == 0)
            {
                action();
            }
        }
    }
}
