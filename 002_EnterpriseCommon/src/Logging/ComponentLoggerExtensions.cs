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
        /// Writes the whole exception, its stack and inner exceptions included, as an error.
        /// </summary>
        public static void WriteException(this IComponentLogger logger, Exception exception)
        {
            logger.Write(EventSeverity.Error, exception.ToString());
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
