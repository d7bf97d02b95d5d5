/*
 * Provides a no-op object logger and a factory that returns one, so callers can log event objects
 * while every write is discarded.
 */
using Enterprise.Common.Logging;

namespace Common.Logging
{
    public class EmptyObjectLogger<T> : IObjectLogger<T> where T : struct
    {
        public void Write(T eventType, object eventObject) { }
    }

    public class EmptyObjectLoggerFactory : IObjectLoggerFactory
    {
        public IObjectLogger<T> Create<T>(string componentName, IComponentLogger componentLogger) where T : struct
        {
            return new EmptyObjectLogger<T>();
        }
    }
}
