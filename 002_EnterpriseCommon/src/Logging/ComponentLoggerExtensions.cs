using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Shortcuts that write a message of one severity to a component logger.
    /// </summary>
    public static class ComponentLoggerExtensions
    {
        public static void WriteVerbose(this IComponentLogger logger, string message)
        {
            logger.Write(EventSeverity.Verbose, message);
        }

        /// <summary>
        /// Writes the whole exception, its stack and inner exceptions included, as a verbose message.
        /// </summary>
        public static void WriteVerbose(this IComponentLogger logger, Exception exception)
        {
            logger.Write(EventSeverity.Verbose, exception.ToString());
        }

        public static void WriteInformation(this IComponentLogger logger, string message)
        {
            logger.Write(EventSeverity.Information, message);
        }

        public static void WriteWarning(this IComponentLogger logger, string message)
        {
            logger.Write(EventSeverity.Warning, message);
        }

        public static void WriteError(this IComponentLogger logger, string message)
        {
            logger.Write(EventSeverity.Error, message);
        }

        /// <summary>
        /// Writes a typed event of the component, its name as the message.
        /// </summary>
        public static void Write<T>(this IComponentLogger<T> logger, T eventType) where T : struct
        {
            logger.Write(eventType.ToString(), eventType);
        }

        /// <summary>
        /// Writes the whole exception, its stack and inner exceptions included, as an error.
        /// </summary>
        public static void WriteException(this IComponentLogger logger, Exception exception)
        {
            logger.Write(EventSeverity.Error, exception.ToString());
        }

        /// <summary>
        /// Writes the exception with the given severity: whole, or only its type and message when
        /// <paramref name="withStackTrace"/> is false.
        /// </summary>
        public static void WriteException(this IComponentLogger logger, EventSeverity severity, Exception exception, bool withStackTrace)
        {
            logger.Write(severity, withStackTrace ? exception.ToString() : exception.GetType().FullName + ": " + exception.Message);
        }

        public static void WriteError(this IComponentLogger logger, Exception exception)
        {
            logger.WriteException(exception);
        }

        /// <summary>
        /// Writes the message, then the whole exception on the next line, as an error.
        /// </summary>
        public static void WriteException(this IComponentLogger logger, string message, Exception exception)
        {
            logger.Write(EventSeverity.Error, message + Environment.NewLine + exception);
        }
    }
}
