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

            Func<System.Action> live = LiveDelegate<System.Action>(action);
            return () => live()?.Invoke();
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

            Func<Action<T>> live = LiveDelegate<Action<T>>(action);
            return argument => live()?.Invoke(argument);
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

            Func<Action<T1, T2>> live = LiveDelegate<Action<T1, T2>>(action);
            return (argument1, argument2) => live()?.Invoke(argument1, argument2);
        }

        /// <summary>
        /// Gives the delegate's method bound to its target while the target lives, null after it has been collected;
        /// only a weak reference to the target is kept.
        /// </summary>
        private static Func<TDelegate> LiveDelegate<TDelegate>(Delegate action) where TDelegate : class
        {
            var target = new WeakReference(action.Target);
            MethodInfo method = action.Method;
            return () =>
            {
                object liveTarget = target.Target;
                return liveTarget == null ? null : (TDelegate)(object)Delegate.CreateDelegate(typeof(TDelegate), liveTarget, method);
            };
        }
    }
}
