/*
 * Runs an action under a named execution context, then puts back whatever context was current
 * before. This makes nested calls unwind correctly.
 */
using System;
using Enterprise.Common.Aspects.Attributes;

namespace Enterprise.Common.Logging.ExecutionContext
{
    [ConstructorCalledOnlyOnceAspect]
    public sealed class InExecutionContextOperator : IInExecutionContextOperator
    {
        private readonly IExecutionContextSetter _executionContextSetter;
        private readonly IExecutionContextGetter _executionContextGetter;

        public InExecutionContextOperator(IExecutionContextSetter executionContextSetter, IExecutionContextGetter executionContextGetter)
        {
            _executionContextSetter = executionContextSetter;
            _executionContextGetter = executionContextGetter;
        }

        public void Execute(string executionContextName, Action execute)
        {
            // The backup is read before the new name is set. With outer "A" and inner "B", the
            // context is "A" again once the inner call returns.
            var executionContextBackup = _executionContextGetter.GetCurrentExecutionContext();
            try
            {
                _executionContextSetter.SetExecutionContext(executionContextName);
                execute();
            }
            finally
            {
                // Restores the context even when execute throws, so a failing action does not
                // leave its name behind.
                _executionContextSetter.SetExecutionContext(executionContextBackup);
            }
        }
    }
}
