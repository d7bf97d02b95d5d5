using System;

namespace Enterprise.Common.Threading
{
    /// <summary>
    /// Marks a class or interface whose members may be called from several threads at once. Nothing checks it
    /// at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class ConcurrentAttribute : Attribute
    {
    }
}
