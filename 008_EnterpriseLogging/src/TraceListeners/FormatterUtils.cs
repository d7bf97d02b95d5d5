/*
 * Holds the severity naming and the Win32 thread id lookup shared by message formatters, including
 * JsonFileLogMessageFormatter.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using Enterprise.Common;
    using Enterprise.Common.Logging;

    public static class FormatterUtils
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Returns the name of each of the five known severities and throws
        /// InvalidEnumValueException for any other value.
        /// </summary>
        public static string FormatSeverity(EventSeverity severity)
        {
            switch (severity)
            {
                case EventSeverity.Critical:
                    return "Critical";
                case EventSeverity.Error:
                    return "Error";
                case EventSeverity.Information:
                    return "Information";
                case EventSeverity.Verbose:
                    return "Verbose";
                case EventSeverity.Warning:
                    return "Warning";
                default:
                    throw new InvalidEnumValueException(severity);
            }
        }

        [DllImport("kernel32.dll")]
        private static extern Int32 GetCurrentThreadId();

        /// <summary>
        /// Calls kernel32's GetCurrentThreadId. On any exception it returns "error retrieving
        /// thread id:" followed by the exception message instead of throwing, so callers always get
        /// a string.
        /// </summary>
        public static string GetWin32ThreadId()
        {
            try
            {
                Int32 current = GetCurrentThreadId();
                return current.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                return "error retrieving thread id: " + exception.Message;
            }
        }
    }
}
