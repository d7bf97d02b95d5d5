// Stands in for the PostSharp pieces that the console's presentation (parts 004 and 005) uses: the Log attribute
// of PostSharp.Laos and the MethodExecutionAdvice attribute of PostSharp.Aspects.Advices, which no package served
// here provides. Nothing here weaves: it declares only the attributes and the members that the code sets.
using System;

namespace PostSharp.Laos
{
    /// <summary>Traces the calls of the member it marks; the priority orders it among the other aspects.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public sealed class LogAttribute : Attribute
    {
        public int AttributePriority { get; set; }
    }
}

namespace PostSharp.Aspects.Advices
{
    /// <summary>Runs the advice of the given type around each call of the method it marks.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MethodExecutionAdviceAttribute : Attribute
    {
        public MethodExecutionAdviceAttribute(Type adviceType)
        {
            AdviceType = adviceType;
        }

        public Type AdviceType { get; }
    }
}
