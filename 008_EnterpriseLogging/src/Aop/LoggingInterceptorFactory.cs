/*
 * Extension methods that build a VerboseLogger for one component, taking its on/off check from a
 * verbose-logging describer keyed by a component id and writing through the given component
 * logger.
 */
namespace Enterprise.Logging.Aop
{
    using Enterprise.Common.Logging;

    public static class LoggingInterceptorFactory
    {
        public static IVerboseLogger CreateVerboseLoggerForComponent(
            this IShouldLogVerboseDescriber shouldLogVerboseDescriber,
            IComponentIdAwareComponentLogger componentLogger)
        {
            return new VerboseLogger(
                shouldLogVerboseDescriber.CreateIsVerboseLoggingEnabledForCategory(componentLogger.ComponentId),
                componentLogger);
        }

        /// <summary>
        /// Overload for loggers that carry no id of their own: the id used for the verbose check is
        /// passed separately.
        /// </summary>
        public static IVerboseLogger CreateVerboseLoggerForComponent(
            this IShouldLogVerboseDescriber shouldLogVerboseDescriber,
            string loggingComponentId,
            IComponentLogger componentLogger)
        {
            return new VerboseLogger(
                shouldLogVerboseDescriber.CreateIsVerboseLoggingEnabledForCategory(
                    loggingComponentId),
                componentLogger);
        }
    }
}
