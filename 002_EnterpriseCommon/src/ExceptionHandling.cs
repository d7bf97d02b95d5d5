using System;
using System.IO;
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
        private const int SharingViolationHResult = unchecked((int)0x80070020);
        private const int LockViolationHResult = unchecked((int)0x80070021);
        private const int HandleDiskFullHResult = unchecked((int)0x80070027);
        private const int DiskFullHResult = unchecked((int)0x80070070);

        /// <summary>
        /// Runs <paramref name="action"/>; a failure because another process holds the file open is ignored.
        /// </summary>
        public static void IgnoreFileBlockedError(Action action)
        {
            action.SafeHandleFileBlockedError(exception => { });
        }

        /// <summary>
        /// Runs <paramref name="action"/>; a failure because another process holds the file open goes to
        /// <paramref name="handleException"/> instead of up.
        /// </summary>
        public static void SafeHandleFileBlockedError(this Action action, Action<Exception> handleException)
        {
            try
            {
                action();
            }
            catch (IOException exception) when (exception.HResult == SharingViolationHResult || exception.HResult == LockViolationHResult)
            {
                handleException(exception);
            }
        }

        /// <summary>
        /// True for the exceptions that opening, creating or deleting a file throws when the file system refuses:
        /// input/output errors (a name taken, a file in use, a missing folder) and denied access.
        /// </summary>
        public static bool IsFileAccessException(this Exception exception)
        {
            return exception is IOException || exception is UnauthorizedAccessException;
        }

        /// <summary>
        /// True for a failure to write because the disk is full.
        /// </summary>
        public static bool IsNotEnoughDiskSpaceException(this Exception exception)
        {
            return exception is IOException && (exception.HResult == DiskFullHResult || exception.HResult == HandleDiskFullHResult);
        }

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

        /// <summary>
        /// Runs <paramref name="action"/>; an exception from it that is not critical goes to
        /// <paramref name="handleException"/> instead of up, and <paramref name="finallyAction"/> runs after either.
        /// </summary>
        public static void CriticalExceptionSafeHandle(this Action action, Action<Exception> handleException, Action finallyAction)
        {
            try
            {
                action.CriticalExceptionSafeHandle(handleException);
            }
            finally
            {
                finallyAction();
            }
        }

        /// <summary>
        /// The whole exception as text: type, message, stack and inner exceptions.
        /// </summary>
        public static string ConvertToString(Exception exception)
        {
            return exception.ToString();
        }

        /// <summary>
        /// Runs <paramref name="action"/>; a file that another process holds, or a file or folder that is gone, is
        /// ignored.
        /// </summary>
        public static void IgnoreFileBlockedOrNotFoundError(Action action)
        {
            try
            {
                action();
            }
            catch (IOException exception) when (IsFileBlockedException(exception) || exception is FileNotFoundException || exception is DirectoryNotFoundException)
            {
            }
        }

        private static bool IsFileBlockedException(IOException exception)
        {
            int win32ErrorCode = exception.HResult & 0xFFFF;
            return win32ErrorCode == ErrorSharingViolation || win32ErrorCode == ErrorLockViolation;
        }

        private const int ErrorSharingViolation = 32;
        private const int ErrorLockViolation = 33;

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
