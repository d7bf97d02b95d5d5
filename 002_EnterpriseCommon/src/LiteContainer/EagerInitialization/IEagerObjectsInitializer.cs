using System;

namespace Enterprise.Common.LiteContainer.EagerInitialization
{
    /// <summary>
    /// Makes objects of a container as soon as its registration is complete, instead of on their first request.
    /// </summary>
    public interface IEagerObjectsInitializer
    {
        /// <summary>
        /// Adds the making of an object, done when the registration is complete.
        /// </summary>
        void Add(Action createObject);
    }
}
