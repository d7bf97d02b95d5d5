using System.Reflection;
using Enterprise.Common.Aop.Implementation;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Runs around a call of a method of a wrapped object; the invocation it is given makes the call itself.
    /// </summary>
    public interface IMethodInterceptor
    {
        object Invoke(MethodInfo methodInfo, object[] parameters, IMethodInvocation invocation);
    }
}
