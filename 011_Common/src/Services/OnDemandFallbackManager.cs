/*
 * Wraps a fallback manager but starts in fallback mode, so every call runs only the fallback
 * delegate until SwitchToRealMode is called. After that, calls go to the inner manager with all
 * arguments unchanged.
 */
using System;
using Enterprise.Common.Services;

namespace Common.Services
{
	public sealed class OnDemandFallbackManager : IFallbackManager
	{
		private bool _isInFallbackMode = true;

		private readonly IFallbackManager _fallbackManager;

		public OnDemandFallbackManager(IFallbackManager fallbackManager)
		{
			_fallbackManager = fallbackManager;
		}

		public TResult InvokeSafely<TResult>(Func<TResult> invokeReal, Func<TResult> invokeFallback, Func<Exception, bool> isSwitchToFallbackException, Action<Exception> onSwitchToFallback, bool rethrowFallbackException = false)
		{
			if (_isInFallbackMode)
			{
				return invokeFallback();
			}
			return _fallbackManager.InvokeSafely(invokeReal, invokeFallback, isSwitchToFallbackException, onSwitchToFallback, rethrowFallbackException);
		}

		public void SwitchToRealMode()
		{
			// The switch is one-way: nothing in this class turns fallback mode back on.
			_isInFallbackMode = false;
			_fallbackManager.SwitchToRealMode();
		}
	}
}
