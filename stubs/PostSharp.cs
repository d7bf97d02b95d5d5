// Stands in for PostSharp (PostSharp.Aspects and its Advices, Dependencies, Extensibility and Reflection namespaces),
// which no package served here provides. PostSharp weaves its aspects into the code at build time; nothing
// here weaves: it declares only the base classes, attributes and members that the product's aspects use.
using System;

namespace PostSharp.Aspects
{
    /// <summary>An aspect whose instance lives beside each instance of the class it is applied to.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
    public abstract class InstanceLevelAspect : Attribute
    {
        /// <summary>The instance of the class that the aspect is applied to.</summary>
        public object Instance { get; set; }
    }

    /// <summary>An aspect that runs its handlers at the boundaries of the methods it is applied to.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor, Inherited = true)]
    public abstract class OnMethodBoundaryAspect : PostSharp.Extensibility.MulticastAttribute
    {
        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnYield(MethodExecutionArgs args)
        {
        }
    }

    /// <summary>An aspect that runs its handler when the methods it is applied to throw.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor, Inherited = true)]
    public abstract class OnExceptionAspect : PostSharp.Extensibility.MulticastAttribute
    {
        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    /// <summary>The arguments of one call of a method that an aspect is applied to.</summary>
    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(Arguments arguments)
        {
            Arguments = arguments;
        }

        public Arguments Arguments { get; }

        /// <summary>The exception that the method threw.</summary>
        public Exception Exception { get; set; }

        /// <summary>How the call goes on once the handler returns.</summary>
        public FlowBehavior FlowBehavior { get; set; }
    }

    /// <summary>How a call goes on once an aspect's handler returns.</summary>
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException
    }

    /// <summary>The argument values of a call, by position.</summary>
    public class Arguments
    {
        private readonly object[] _values;

        public Arguments(object[] values)
        {
            _values = values;
        }

        public object this[int index] => _values[index];
    }
}

namespace PostSharp.Aspects.Advices
{
    using PostSharp.Reflection;

    /// <summary>Introduces the member it marks into the class that the aspect is applied to.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class IntroduceMemberAttribute : Attribute
    {
        public bool IsVirtual { get; set; }

        public MemberOverrideAction OverrideAction { get; set; }

        public Visibility Visibility { get; set; }
    }
}

namespace PostSharp.Aspects.Dependencies
{
    /// <summary>Names the role that an aspect plays.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ProvideAspectRoleAttribute : Attribute
    {
        public ProvideAspectRoleAttribute(string role)
        {
            Role = role;
        }

        public string Role { get; }
    }

    /// <summary>Orders an aspect against the aspects of a role.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspectRoleDependencyAttribute : Attribute
    {
        public AspectRoleDependencyAttribute(AspectDependencyAction action, string role)
        {
            Action = action;
            Role = role;
        }

        public AspectDependencyAction Action { get; }

        public string Role { get; }
    }

    public enum AspectDependencyAction
    {
        Commute
    }

    public static class StandardRoles
    {
        public const string Validation = "Validation";
    }
}

namespace PostSharp.Extensibility
{
    /// <summary>An attribute that can be applied to many members at once, filtered by their types and attributes.</summary>
    public abstract class MulticastAttribute : Attribute
    {
        public MulticastAttributes AttributeTargetMemberAttributes { get; set; }

        public string AttributeTargetTypes { get; set; }
    }

    [Flags]
    public enum MulticastAttributes
    {
        Default = 0,
        NonPublic = 2 | 4 | 8 | 16 | 32,
        Public = 64
    }
}

namespace PostSharp.Reflection
{
    public enum MemberOverrideAction
    {
        Ignore
    }

    public enum Visibility
    {
        Public
    }
}
