using System.Threading;

namespace Enterprise.Common.Logging.ExecutionContext
{
    /// <summary>
    /// Keeps the name of the execution context for the current thread and the tasks it starts; every instance sees
    /// the same name.
    /// </summary>
    public sealed class ExecutionContextManager : IExecutionContextManager
    {
        private static readonly AsyncLocal<string> CurrentExecutionContext = new AsyncLocal<string>();

        /// <summary>
        /// Null while no context was set.
        /// </summary>
        public string GetCurrentExecutionContext()
        {
            return CurrentExecutionContext.Value;
        }

        public bool IsCurrentExecutionContextDefined
        {
            get { return CurrentExecutionContext.Value != null; }
        }

        public void SetExecutionContext(string executionContextName)
        {
            CurrentExecutionContext.Value = executionContextName;
        }
    }
}
