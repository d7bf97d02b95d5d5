using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;
using AllianceMethodInterceptor = AopAlliance.Intercept.IMethodInterceptor;
using IMethodInvocation = AopAlliance.Intercept.IMethodInvocation;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Wraps a service in a proxy of its interface that runs the interceptors around each call, the first
    /// interceptor outermost; the last one proceeds to the service itself.
    /// </summary>
    public sealed class AspectApplier : IAspectApplier
    {
        private static readonly ProxyGenerator ProxyGenerator = new ProxyGenerator();

        private readonly IInterceptor[] _interceptors;

        public AspectApplier(AllianceMethodInterceptor methodInterceptor)
            : this(new[] { methodInterceptor })
        {
        }

        public AspectApplier(IEnumerable<AllianceMethodInterceptor> methodInterceptors)
        {
            _interceptors = methodInterceptors.Select(interceptor => (IInterceptor)new InterceptorAdapter(interceptor)).ToArray();
        }

        /// <summary>
        /// Returns a proxy of <paramref name="service"/> that implements <typeparamref name="T"/>, which must be
        /// an interface.
        /// </summary>
        public T Apply<T>(T service) where T : class
        {
            return (T)Apply(typeof(T), service);
        }

        public object Apply(Type serviceInterface, object service)
        {
            Guard.CheckTrue(serviceInterface.IsInterface, () => new ArgumentException(serviceInterface + " is not an interface.", nameof(serviceInterface)));

            return ProxyGenerator.CreateInterfaceProxyWithTargetInterface(serviceInterface, service, _interceptors);
        }

        /// <summary>
        /// Runs an AOP Alliance interceptor as a step of the proxy's chain of interceptors.
        /// </summary>
        private sealed class InterceptorAdapter : IInterceptor
        {
            private readonly AllianceMethodInterceptor _interceptor;

            public InterceptorAdapter(AllianceMethodInterceptor interceptor)
            {
                _interceptor = interceptor;
            }

            public void Intercept(IInvocation invocation)
            {
                invocation.ReturnValue = _interceptor.Invoke(new MethodInvocation(invocation));
            }
        }

        /// <summary>
        /// One call through the proxy: proceeding runs the rest of the chain and gives its result.
        /// </summary>
        private sealed class MethodInvocation : IMethodInvocation
        {
            private readonly IInvocation _invocation;

            public MethodInvocation(IInvocation invocation)
            {
                _invocation = invocation;
            }

            public MethodInfo Method
            {
                get { return _invocation.Method; }
            }

            public object[] Arguments
            {
                get { return _invocation.Arguments; }
            }

            public object Proceed()
            {
                _invocation.Proceed();
                return _invocation.ReturnValue;
            }
        }
    }
}
