/*
 * Monitor-based condition variable. ExecuteIf blocks until a predicate holds and runs an action
 * under the same lock. ModifyState changes state under that lock and wakes every waiter.
 */
using System;
using System.Threading;

namespace Common.Threading
{
    public sealed class ConditionVariable
    {
        private readonly object _syncRoot = new object();


        public void ExecuteIf(Func<bool> predicate, Action action)
        {
            lock(_syncRoot)
            {
                // This is a loop, not an if: a woken waiter must re-test, because another thread
                // may change the state again before this one reacquires the lock.
                while(!predicate())
                {
                    Monitor.Wait(_syncRoot);
                }

                action();
            }
        }

        public void ModifyState(Action modifyState)
        {
            lock(_syncRoot)
            {
                modifyState();
                Monitor.PulseAll(_syncRoot);
            }
        }
    }
}
