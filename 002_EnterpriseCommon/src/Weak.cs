using System;
using System.Reflection;

namespace Enterprise.Common
{
    /// <summary>
    /// Delegates that do not keep the object of their method alive, e.g. for handlers of events of objects
    /// that live longer than the subscriber.
    /// </summary>
    public static class Weak
    {
        /// <summary>
        /// An action that calls <paramref name="action"/> while its target lives and does nothing after the
        /// target has been collected.
        /// </summary>
        public static System.Action Action(System.Action action)
        {
            if (action.Target == null)
            {
                return action;
            }

            var target = new WeakReference(action.Target);
            MethodInfo method = action.Method;
            return () =>
            {
                object liveTarget = target.Target;
                if (liveTarget != null)
                {
                    ((System.Action)Delegate.CreateDelegate(typeof(System.Action), liveTarget, method))();
                }
            };
        }
    }
}
