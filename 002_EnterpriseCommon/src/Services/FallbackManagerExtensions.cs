/*
 * Lets actions that return nothing use the fallback manager's generic InvokeSafely. Each action is
 * wrapped in a function returning true, and the result is thrown away.
 */
using System;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// <see cref="IFallbackManager.InvokeSafely{TResult}"/> for operations that return nothing.
    /// </summary>
    public static class FallbackManagerExtensions
    {
        public static void InvokeSafely(this IFallbackManager fallbackManager, Action invokeReal, Action invokeFallback, Func<Exception, bool> isSwitchToFallbackException, Action<Exception> onSwitchToFallback)
        {
            // The constant true only satisfies the generic signature. The manager alone decides
            // whether the fallback runs, using isSwitchToFallbackException and onSwitchToFallback.
            fallbackManager.InvokeSafely(
                () =>
                {
                    invokeReal();
                    return true;
                },
                () =>
                {
                    invokeFallback();
                    return true;
                },
                isSwitchToFallbackException,
                onSwitchToFallback);
        }
    }
}
