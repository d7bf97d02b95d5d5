/*
 * Contract that runs an action under a named execution context.
 */
namespace Enterprise.Common.Logging.ExecutionContext
{
    using System;

    public interface IInExecutionContextOperator
    {
        void Execute(string executionContextName, Action execute);
    }
}
