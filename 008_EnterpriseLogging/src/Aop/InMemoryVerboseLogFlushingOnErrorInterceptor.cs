/*
 * Wraps calls to an object so that an exception escaping the call first triggers a flush of the
 * in-memory verbose log, unless the exception's exact runtime type is in the ignored list. Normal
 * returns pass through untouched.
 */
using System;
using System.Linq;
using System.Reflection;

using Enterprise.Common.Aop;
using Enterprise.Common.Aop.Implementation;
using Enterprise.Common.PostMortemDebugging;

namespace Enterprise.Logging.Aop
{
    public sealed class InMemoryVerboseLogFlushingOnErrorInterceptor : IMethodInterceptor
    {
        private readonly object _wrappedObject;
        private readonly IMemoryLogFlusher _memoryLogFlusher;
        private readonly System.Collections.Generic.IEnumerable<Type> _ignoredExceptions;

        public InMemoryVerboseLogFlushingOnErrorInterceptor(
            object wrappedObject,
            IMemoryLogFlusher memoryLogFlusher,
            System.Collections.Generic.IEnumerable<Type> ignoredExceptions)
        {
            this._wrappedObject = wrappedObject;
            this._memoryLogFlusher = memoryLogFlusher;
            this._ignoredExceptions = ignoredExceptions;
        }

        public object Invoke(MethodInfo methodInfo, object[] parameters, IMethodInvocation invocation)
        {
            try
            {
                return invocation.Invoke(this._wrappedObject, parameters);
            }
            catch (Exception ex)
            {
                // Contains compares exact types, so a subclass of an ignored exception type still
                // causes a flush.
                if ( ! this._ignoredExceptions.Contains(ex.GetType()))
                {
                    this._memoryLogFlusher.Flush();
                }

                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see the failure as if no interceptor were present.
                throw;
            }
        }
    }
}
