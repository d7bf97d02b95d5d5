namespace Enterprise.Common.Logging.ExecutionContext
{
    /// <summary>
    /// Sets the name of the execution context the caller runs in, for logging.
    /// </summary>
    public interface IExecutionContextSetter
    {
        void SetExecutionContext(string executionContextName);
    }
}
