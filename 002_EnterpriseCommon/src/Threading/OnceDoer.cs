using System;
using System.Threading;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Runs an action the first time only, whichever thread asks first.
    /// </summary>
    public sealed class OnceDoer
    {
        private int _done;

        public void DoOnce(Action action)
        {
            DoOnce(action, Actions.DoNothing);
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the first call and <paramref name="otherwise"/> on every later one.
        /// </summary>
        public void DoOnce(Action action, Action otherwise)
        {
            if (Interlocked.Exchange(ref _done, 1) == 0)
            {
                action();
            }
            else
            {
                otherwise();
            }
        }
    }
}
