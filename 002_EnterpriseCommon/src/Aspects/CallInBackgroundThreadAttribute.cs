/*
 * Validation aspect that throws ContractViolationException on entry, before the method body runs,
 * when the call is made inside a synchronization context. It commutes with other validation
 * aspects, so the order among them is left open.
 */
using System;
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using Enterprise.Common.Threading;

namespace Enterprise.Common.Aspects
{
    [Serializable]
    [ProvideAspectRole(StandardRoles.Validation)]
    [AspectRoleDependency(AspectDependencyAction.Commute, StandardRoles.Validation)]
    public sealed class CallInBackgroundThreadAttribute : OnMethodBoundaryAspect
    {
        #region Overrides.

        public override void OnEntry(MethodExecutionArgs args)
        {
            if (CurrentSynchronizationContext.InsideSynchronizationContext)
                throw new ContractViolationException("The method could not be called in UI thread.");
            
            base.OnEntry(args);
        }

        #endregion
    }
}
