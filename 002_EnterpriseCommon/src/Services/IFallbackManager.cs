using System;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// Calls a real operation and, when it fails with an exception that calls for it, switches to a fallback.
    /// </summary>
    public interface IFallbackManager
    {
        TResult InvokeSafely<TResult>(Func<TResult> invokeReal, Func<TResult> invokeFallback, Func<Exception, bool> isSwitchToFallbackException, Action<Exception> onSwitchToFallback, bool rethrowFallbackException = false);

        /// <summary>
        /// Goes back to calling the real operation.
        /// </summary>
        void SwitchToRealMode();
    }
}
