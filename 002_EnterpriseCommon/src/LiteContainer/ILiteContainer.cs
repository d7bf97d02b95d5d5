using System;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// A container of objects: disposing it disposes the objects that it made.
    /// </summary>
    public interface ILiteContainer : ILiteContainerContentManager, IDisposable
    {
        /// <summary>
        /// Raised when the registration of the container's objects is complete.
        /// </summary>
        event EventHandler ProvidersRegistrationIsComplete;

        /// <summary>
        /// Tells the container that all its objects are registered.
        /// </summary>
        void OnProvidersRegistrationIsComplete();
    }
}
