/*
 * Intercepts calls on a wrapped object and hands each one to a newly built MethodInvocationLogger,
 * which performs the call with logging. A per-thread counter tracks how deeply intercepted calls
 * nest, and the current depth is given to each logger. Subclasses can override
 * CreateMethodInvocationLogger to supply a different logger built from the same state.
 */
namespace Enterprise.Logging.Aop
{
    using System.Reflection;

    using Enterprise.Common;
    using Enterprise.Common.Aop;
    using Enterprise.Common.Aop.Implementation;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Patterns;

    public class LoggingInterceptor : IMethodInterceptor
    {
        protected readonly IHandler<object, string> ArgumentValueToStringConverter;
        protected readonly System.Func<System.Exception, string> FormatException;
        protected readonly IComponentLogger NormalLogger;
        protected readonly object WrappedObject;
        protected readonly IVerboseLogger VerboseLogger;
        protected readonly bool LogSensitiveData;

        /// <summary>
        /// ThreadStatic gives each thread its own counter, shared by every LoggingInterceptor
        /// instance on that thread, so nesting across different wrapped objects is counted together
        /// while concurrent threads do not mix.
        /// </summary>
        [System.ThreadStatic]
        private static int _callsDepth;

        /// <summary>
        /// Convenience constructor: argument values go through a FirstHandlingAggregatingHandler
        /// built from an enumerable converter and a trivial converter, and exceptions are formatted
        /// with ExceptionHandling.ConvertToString.
        /// </summary>
        public LoggingInterceptor(
            object wrappedObject,
            IVerboseLogger verboseLogger,
            IComponentLogger normalLogger,
            bool logSensitiveData = false)
            : this(
                  verboseLogger,
                  normalLogger,
                  new FirstHandlingAggregatingHandler<object, string>(
                      new EnumerableToStringConverter(),
                      new TrivialObjectToStringConverter()),
                  ExceptionHandling.ConvertToString,
                  wrappedObject,
                  logSensitiveData)
        {
        }

        public LoggingInterceptor(
            IVerboseLogger verboseLogger,
            IComponentLogger normalLogger,
            IHandler<object, string> argumentValueToStringConverter,
            System.Func<System.Exception, string> formatException,
            object wrappedObject,
            bool logSensitiveData = false)

        {
            this.WrappedObject = wrappedObject;
            this.VerboseLogger = verboseLogger;
            this.NormalLogger = normalLogger;
            this.ArgumentValueToStringConverter = argumentValueToStringConverter;
            this.FormatException = formatException;
            this.LogSensitiveData = logSensitiveData;
        }

        public object Invoke(MethodInfo methodInfo, object[] parameters, IMethodInvocation invocation)
        {
            // Incremented before the call, so an outermost call sees depth 1 and a call it makes
            // through another interceptor on the same thread sees 2.
            _callsDepth++;
            try
            {
                return this.CreateMethodInvocationLogger(methodInfo, parameters, invocation, _callsDepth)
                    .InvokeWithLogging();
            }
            finally
            {
                // Done in finally so the depth is restored even when the invocation throws;
                // otherwise every later call on this thread would report an inflated depth.
                _callsDepth--;
            }
        }

        /// <summary>
        /// Bundles the interceptor's fixed state with this call's method, arguments and depth into
        /// one parameters object.
        /// </summary>
        protected virtual MethodInvocationLogger CreateMethodInvocationLogger(MethodInfo methodInfo, object[] parameters, IMethodInvocation invocation, int callsDepth)
        {
            return
                new MethodInvocationLogger(
                    new MethodInvocationLoggerParameters(
                        methodInfo,
                        this.WrappedObject,
                        parameters,
                        invocation,
                        this.VerboseLogger,
                        this.NormalLogger,
                        this.ArgumentValueToStringConverter,
                        this.FormatException,
                        callsDepth,
                        this.LogSensitiveData));
        }
    }
}
