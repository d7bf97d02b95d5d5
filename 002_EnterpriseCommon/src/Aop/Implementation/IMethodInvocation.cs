namespace Enterprise.Common.Aop.Implementation
{
    /// <summary>
    /// Calls the intercepted method on a target with the given arguments and returns its result.
    /// </summary>
    public interface IMethodInvocation
    {
        object Invoke(object target, object[] parameters);
    }
}
