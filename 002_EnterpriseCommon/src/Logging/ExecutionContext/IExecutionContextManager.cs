namespace Enterprise.Common.Logging.ExecutionContext
{
    /// <summary>
    /// Reads and sets the name of the execution context the caller runs in.
    /// </summary>
    public interface IExecutionContextManager : IExecutionContextGetter, IExecutionContextSetter
    {
    }
}
