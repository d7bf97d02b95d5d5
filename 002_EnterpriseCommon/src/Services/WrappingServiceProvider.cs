using System;
using Enterprise.Common.Aop;
using Enterprise.Common.Services.Wcf;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// Gives the services of another provider with the aspects put around them; disposing it disposes that
    /// provider.
    /// </summary>
    public sealed class WrappingServiceProvider : IDisposableServiceProvider
    {
        private readonly IDisposableServiceProvider _wrappedProvider;
        private readonly IAspectApplier _aspectApplier;

        public WrappingServiceProvider(IDisposableServiceProvider wrappedProvider, IAspectApplier aspectApplier)
        {
            _wrappedProvider = wrappedProvider;
            _aspectApplier = aspectApplier;
        }

        /// <summary>
        /// A service that the wrapped provider does not have stays null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            var service = _wrappedProvider.GetService(serviceType);
            return service == null ? null : _aspectApplier.Apply(serviceType, service);
        }

        public void Dispose()
        {
            _wrappedProvider.Dispose();
        }
    }
}
