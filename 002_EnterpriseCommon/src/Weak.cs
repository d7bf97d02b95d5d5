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
    

        /// <summary>
        /// The one-argument form of <see cref="Action(System.Action)"/>.
        /// </summary>
        public static Action<T> Action<T>(Action<T> action)
        {
            if (action.Target == null)
            {
                return action;
            }

            var target = new WeakReference(action.Target);
            MethodInfo method = action.Method;
            return argument =>
            {
                object liveTarget = target.Target;
                if (liveTarget != null)
                {
                    ((Action<T>)Delegate.CreateDelegate(typeof(Action<T>), liveTarget, method))(argument);
                }
            };
        }

        /// <summary>
        /// The two-argument form of <see cref="Action(System.Action)"/>.
        /// </summary>
        public static Action<T1, T2> Action<T1, T2>(Action<T1, T2> action)
        {
            if (action.Target == null)
            {
                return action;
            }

            var target = new WeakReference(action.Target);
            MethodInfo method = action.Method;
            return (argument1, argument2) =>
            {
                object liveTarget = target.Target;
                if (liveTarget != null)
                {
                    ((Action<T1, T2>)Delegate.CreateDelegate(typeof(Action<T1, T2>), liveTarget, method))(argument1, argument2);
                }
            };
        }
    }
}
