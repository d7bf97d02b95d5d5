/*
 * When the marked method throws, OnException can trace the exception and then sets the flow
 * behaviour from the strategy. Both settings are fixed in the constructor and are read-only
 * afterwards.
 */
using System;
using System.Diagnostics;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects
{
    /// <summary>
    /// Logs an exception of the member it marks and then swallows or rethrows it, as its strategy says.
    /// </summary>
    [Serializable]
    public sealed class OnExceptionAspectAttribute : OnExceptionAspect
    {
        public OnExceptionAspectAttribute(AspectLogKind aspectLogKind, AspectPostSharpExceptionStrategy aspectPostSharpExceptionStrategy)
        {
            AspectLogKind = aspectLogKind;
            AspectPostSharpExceptionStrategy = aspectPostSharpExceptionStrategy;
        }

        public AspectLogKind AspectLogKind { get; }

        public AspectPostSharpExceptionStrategy AspectPostSharpExceptionStrategy { get; }

        public override void OnException(MethodExecutionArgs args)
        {
            // Logging goes through Trace, so the text appears only where a trace listener is
            // configured.
            if (AspectLogKind == AspectLogKind.Logging)
                Trace.TraceError(args.Exception.ToString());

            // DoNothing lets the method return without the exception. Any other strategy rethrows
            // it.
            args.FlowBehavior = AspectPostSharpExceptionStrategy == AspectPostSharpExceptionStrategy.DoNothing
                ? FlowBehavior.Continue
                : FlowBehavior.RethrowException;
        }
    }
}
