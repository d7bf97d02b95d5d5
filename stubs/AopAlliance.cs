// Stands in for the AOP Alliance interfaces of Spring.NET (AopAlliance.Intercept, in Spring.Aop), which no
// package served here provides. It declares only the members that the product calls.
using System.Reflection;

namespace AopAlliance.Intercept
{
    /// <summary>Runs around the calls of a method: it does its work and calls <see cref="IMethodInvocation.Proceed"/>.</summary>
    public interface IMethodInterceptor
    {
        object Invoke(IMethodInvocation invocation);
    }

    /// <summary>One call of a method, as an interceptor sees it.</summary>
    public interface IMethodInvocation
    {
        MethodInfo Method { get; }

        object[] Arguments { get; }

        /// <summary>Goes on to the next interceptor, or to the target after the last one, and returns its result.</summary>
        object Proceed();
    }
}
