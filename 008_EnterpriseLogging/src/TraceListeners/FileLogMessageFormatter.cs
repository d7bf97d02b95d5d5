/*
 * Formats a log message as one tab-separated text line for log files. The fields are, in order:
 * timestamp, current execution context, Win32 thread id, severity name, category and message text.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using Enterprise.Common;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Logging.ExecutionContext;

    public sealed class FileLogMessageFormatter : ILogMessageFormatter
    {
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// The timestamp comes out as year-month-day hours:minutes:seconds.milliseconds. For
        /// example, an Error in category Db then gives tabs before the context, the thread id,
        /// Error, Db and the text. The message is not escaped, so tabs or line breaks inside it
        /// stay as they are.
        /// </summary>
        public string Format(LogMessage logMessage)
        {
            return string.Format("{0:" + DateTimeFormat + "}\t{1}\t{2}\t{3}\t{4}\t{5}",
                logMessage.TimeStamp,
                _executionContextManager.GetCurrentExecutionContext(),
                GetWin32ThreadId(),
                FormatSeverity(logMessage.Severity),
                logMessage.Category, logMessage.Message);
        }

        /// <summary>
        /// Maps each known severity to its name. Any other value throws InvalidEnumValueException,
        /// so a new enum member must be added here.
        /// </summary>
        private static string FormatSeverity(EventSeverity severity)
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
        /// Asks kernel32 for the native thread id. If that call fails, the error text is returned
        /// in its place, so this field never makes Format throw.
        /// </summary>
        private static string GetWin32ThreadId()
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

        /// <summary>
        /// Each formatter instance holds its own ExecutionContextManager.
        /// </summary>
        private readonly ExecutionContextManager _executionContextManager = new ExecutionContextManager();
    }
}
