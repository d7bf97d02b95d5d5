/*
 * Adds logging to a lite container. The constructor registers two singleton factories, a component
 * logger and a logging interceptor, both built by the logging container for the subclass's
 * LoggingComponentId. Subclasses use these helpers to weave that interceptor around their own
 * objects. The lambdas read LoggingComponentId only when they run, not while this constructor
 * runs.
 */
using System;
using AopAlliance.Intercept;
using Enterprise.Common.Aspects;
using Enterprise.Common.Aspects.Attributes;
using Enterprise.Common.Logging;

namespace Enterprise.Common.LiteContainer
{
    public abstract class LoggedContainerBase : LiteContainerBase
    {
        protected LoggedContainerBase(ILiteContainerContentManager container, ILoggingLiteContainer logging)
            : base(container)
        {
            Logging = logging;
            ComponentLogger = RegisterSingleton(() => Logging.CreateComponentLogger(LoggingComponentId));
            LoggingAspect = RegisterSingleton(() => Logging.CreateLoggingInterceptor(LoggingComponentId));
        }

        [UsedImplicitly]
        protected abstract string LoggingComponentId { get; }

        protected ILoggingLiteContainer Logging { get; } 

        protected Func<IComponentLogger> ComponentLogger { get; }

        protected Func<IMethodInterceptor> LoggingAspect { get; }

        protected Func<T> RegisterWrappedInLoggingSingleton<T>(Func<T> createInstance) where T : class
        {
            // The raw instance is registered as its own singleton. The weaving factory then wraps
            // whatever that factory returns.
            Func<T> unwrappedObject = RegisterSingleton(createInstance);
            return RegisterSingleton(() => WeaveInLogging(unwrappedObject()));
        }

        protected T WeaveInLogging<T>(T instance) where T : class
        {
            return AspectWeaver.Weave(LoggingAspect(), instance);
        }

        /// <summary>
        /// Builds a fresh interceptor for the given component id instead of using the shared
        /// LoggingAspect.
        /// </summary>
        protected T WeaveInLogging<T>(T instance, string loggingComponentId) where T : class
        {
            return AspectWeaver.Weave(Logging.CreateLoggingInterceptor(loggingComponentId), instance);
        }

        protected IComponentLogger<T> CreateComponentLogger<T>() where T : struct
        {
            return Logging.CreateComponentLogger<T>(LoggingComponentId);
        }
    }
}
