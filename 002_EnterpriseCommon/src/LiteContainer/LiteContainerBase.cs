using System;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// Base of the classes that declare the objects of a part of the product in a container.
    /// </summary>
    public abstract class LiteContainerBase
    {
        private readonly ILiteContainerContentManager _container;

        protected LiteContainerBase(ILiteContainerContentManager container)
        {
            _container = container;
        }

        protected ILiteContainerContentManager Container
        {
            get { return _container; }
        }

        /// <summary>
        /// Registers an object in the container, made on its first request.
        /// </summary>
        protected Func<T> RegisterSingleton<T>(Func<T> createInstance)
        {
            return _container.RegisterSingleton(createInstance);
        }
    }
}
