/*
 * Validation aspect that, on method entry, checks the argument of each described parameter with
 * Guard.CheckNotEmpty and reports a failure under that parameter's name.
 */
using System;
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;

namespace Enterprise.Common.Aspects
{
    [Serializable]
    [ProvideAspectRole(StandardRoles.Validation)]
    [AspectRoleDependency(AspectDependencyAction.Commute, StandardRoles.Validation)]
    [NullIsOkForMembers]
    public sealed class CheckNotEmptyArgumentsAspect : OnMethodBoundaryAspect
    {
        /// <summary>
        /// Each descriptor supplies an argument index and a name; with an empty array, nothing is
        /// checked.
        /// </summary>
        private readonly ParameterDescriptor[] _parametersToCheck;

        public CheckNotEmptyArgumentsAspect(ParameterDescriptor[] parametersToCheck)
        {
            _parametersToCheck = parametersToCheck;
        }

        #region Overrided virtual methods.
        
        public override void OnEntry(MethodExecutionArgs args)
        {
            foreach (ParameterDescriptor parameterToCheck in _parametersToCheck)
            {
                // The cast assumes a string argument; any other type at that index throws
                // InvalidCastException before Guard runs.
                Guard.CheckNotEmpty(
                    (string)args.Arguments[parameterToCheck.Index],
                    parameterToCheck.Name);

            }
        }

        public override void OnYield(MethodExecutionArgs args)
        {
            base.OnYield(args);
        }

        #endregion
    }
}
