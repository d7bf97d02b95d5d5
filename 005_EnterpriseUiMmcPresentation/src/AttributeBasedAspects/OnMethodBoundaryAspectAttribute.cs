using System;
using PostSharp.Aspects;

namespace Enterprise.Ui.Mmc.Presentation.AttributeBasedAspects
{
    /// <summary>
    /// Marks the members whose calls the console logs, ordered among the other aspects by its priority; an exception of
    /// a marked member is handled as its strategy says.
    /// </summary>
    [Serializable]
    public sealed class OnMethodBoundaryAspectAttribute : OnMethodBoundaryAspect
    {
        public int Priority { get; set; }

        public AspectLogKind AspectLogKind { get; set; }

        public AspectPostSharpExceptionStrategy AspectPostSharpExceptionStrategy { get; set; }
    }
}
