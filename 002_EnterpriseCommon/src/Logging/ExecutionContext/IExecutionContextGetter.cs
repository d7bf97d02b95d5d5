/*
 * Contract for reading the current execution context and whether one is set.
 */
namespace Enterprise.Common.Logging.ExecutionContext
{
    public interface IExecutionContextGetter
    {
        string GetCurrentExecutionContext();

        bool IsCurrentExecutionContextDefined { get; }
    }
}
