/*
 * Resolves WCF service contracts to channels. The first request for a contract builds one
 * WcfServiceWrapper of that contract type from the endpoint describer and caches it by type. Every
 * request, including the first, then asks that wrapper for a new channel. A single lock guards
 * both the cache and disposal, so no wrapper can be added while the wrappers are being disposed.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Common.Services.Wcf
{
    /// <summary>
    /// Gives the WCF services at the endpoints of a describer: a new channel on each request, from one channel
    /// factory per service contract; disposing it closes the factories and their channels.
    /// </summary>
    public sealed class LocalServiceProvider : IDisposableServiceProvider
    {
        private readonly IWcfServiceEndpointDescriber _endpointDescriber;
        /// <summary>
        /// Holds one wrapper per requested contract type. Entries are only added under the lock in
        /// GetService and removed only in Dispose.
        /// </summary>
        private readonly Dictionary<Type, IDisposable> _serviceWrappers = new Dictionary<Type, IDisposable>();
        private readonly DisposedObjectGuard _disposedGuard;

        public LocalServiceProvider(IWcfServiceEndpointDescriber endpointDescriber)
        {
            Guard.CheckNotNull("endpointDescriber", endpointDescriber);
            _endpointDescriber = endpointDescriber;
            _disposedGuard = new DisposedObjectGuard(this, false);
        }

        public object GetService(Type serviceType)
        {
            Guard.CheckNotNull("serviceType", serviceType);
            IDisposable serviceWrapper;
            lock (_serviceWrappers)
            {
                // The disposal check sits inside the lock so that no wrapper can be created after
                // Dispose has emptied the cache.
                _disposedGuard.CheckDisposedObjectAccess();
                if (!_serviceWrappers.TryGetValue(serviceType, out serviceWrapper))
                {
                    // The wrapper type is known only at run time, so it is built through
                    // reflection. Its constructor must accept the endpoint describer.
                    serviceWrapper = (IDisposable)Activator.CreateInstance(
                        typeof(WcfServiceWrapper<>).MakeGenericType(serviceType), _endpointDescriber);
                    _serviceWrappers.Add(serviceType, serviceWrapper);
                }
            }

            // CreateChannel is called through reflection and outside the lock, so channels for
            // different callers are created concurrently. Each call returns a new channel.
            return serviceWrapper.GetType().GetMethod("CreateChannel", Type.EmptyTypes).Invoke(serviceWrapper, null);
        }

        public void Dispose()
        {
            lock (_serviceWrappers)
            {
                _disposedGuard.DisposeOnce(() =>
                {
                    foreach (IDisposable serviceWrapper in _serviceWrappers.Values)
                    {
                        serviceWrapper.Dispose();
                    }

                    // Clearing the cache after disposal drops the references to the disposed
                    // wrappers.
                    _serviceWrappers.Clear();
                });
            }
        }
    }
}
