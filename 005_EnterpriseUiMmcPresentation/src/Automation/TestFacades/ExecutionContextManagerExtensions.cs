using System;
using Enterprise.Common.Logging.ExecutionContext;

namespace Enterprise.Automation.TestFacades
{
    /// <summary>
    /// Runs a test's steps in execution contexts of their own, so that the events the steps cause are told apart.
    /// </summary>
    public static class ExecutionContextManagerExtensions
    {
        /// <summary>
        /// Runs the action under the given execution context name, then gives the caller's context back, also when
        /// the action throws.
        /// </summary>
        public static void ExecuteUsingContext(this IExecutionContextManager executionContextManager, string executionContextName, Action action)
        {
            var executionContextBackup = executionContextManager.GetCurrentExecutionContext();
            try
            {
                executionContextManager.SetExecutionContext(executionContextName);
                action();
            }
            finally
            {
                executionContextManager.SetExecutionContext(executionContextBackup);
            }
        }
    }
}
