using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Enterprise.Common
{
    /// <summary>
    /// Handling of exceptions that leaves the critical ones (out of memory, stack overflow, thread abort, access
    /// violation) to go on up.
    /// </summary>
    public static class ExceptionHandling
    {
        /// <summary>
        /// Returns what <paramref name="function"/> returns or, when it throws an exception that is not critical,
        /// what <paramref name="handleException"/> makes of that exception.
        /// </summary>
        public static T CriticalExceptionSafeHandle<T>(Func<T> function, Func<Exception, T> handleException)
        {
            try
            {
                return function();
            }
            catch (Exception exception) when (!IsCritical(exception))
            {
                return handleException(exception);
            }
        }

        /// <summary>
        /// Runs <paramref name="action"/>; an exception from it that is not critical goes to
        /// <paramref name="handleException"/> instead of up.
        /// </summary>
        public static void CriticalExceptionSafeHandle(this Action action, Action<Exception> handleException)
        {
            try
            {
                action();
            }
            catch (Exception exception) when (!IsCritical(exception))
            {
                handleException(exception);
            }
        }

        private static bool IsCritical(Exception exception)
        {
            return exception is OutOfMemoryException
                || exception is StackOverflowException
                || exception is ThreadAbortException
                || exception is AccessViolationException
                || exception is SEHException;
        }
    }
}
