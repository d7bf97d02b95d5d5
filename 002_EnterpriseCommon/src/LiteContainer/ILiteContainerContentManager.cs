using System;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// Registers the objects of a container.
    /// </summary>
    public interface ILiteContainerContentManager
    {
        /// <summary>
        /// Registers an object made by <paramref name="createInstance"/> on its first request; every call of the
        /// returned function gives that same object.
        /// </summary>
        Func<T> RegisterSingleton<T>(Func<T> createInstance);
    }
}
