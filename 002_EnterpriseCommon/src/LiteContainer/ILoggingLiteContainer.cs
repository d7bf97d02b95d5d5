using AopAlliance.Intercept;
using Enterprise.Common.Logging;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// Makes the loggers and the logging aspects of the components of a container.
    /// </summary>
    public interface ILoggingLiteContainer
    {
        IComponentLogger CreateComponentLogger(string loggingComponentId);

        IComponentLogger<T> CreateComponentLogger<T>(string loggingComponentId) where T : struct;

        /// <summary>
        /// Makes an interceptor that logs each call of the component's services.
        /// </summary>
        IMethodInterceptor CreateLoggingInterceptor(string loggingComponentId);
    }
}
