/*
 * Wraps another container and turns registration into a one-way switch. RegisterSingleton and
 * completion share a lock, and once completion sets the flag, any later registration or second
 * completion throws. Events and disposal pass straight to the wrapped container.
 */
using System;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// A container whose registration closes once it is complete: registering an object afterwards, or completing
    /// the registration twice, is refused.
    /// </summary>
    public sealed class StrictLiteContainer : ILiteContainer
    {
        private readonly ILiteContainer _container;
        private readonly object _sync = new object();
        private bool _isRegistrationComplete;

        public StrictLiteContainer(ILiteContainer container)
        {
            Guard.CheckNotNull("container", container);
            _container = container;
        }

        public event EventHandler ProvidersRegistrationIsComplete
        {
            add { _container.ProvidersRegistrationIsComplete += value; }
            remove { _container.ProvidersRegistrationIsComplete -= value; }
        }

        public Func<T> RegisterSingleton<T>(Func<T> createInstance)
        {
            lock (_sync)
            {
                CheckRegistrationIsOpen();
                // The inner registration runs under the lock, so completion cannot set the flag
                // partway through it.
                return _container.RegisterSingleton(createInstance);
            }
        }

        public void OnProvidersRegistrationIsComplete()
        {
            lock (_sync)
            {
                CheckRegistrationIsOpen();
                _isRegistrationComplete = true;
            }

            // Called outside the lock once the flag is set, so code the inner container runs from
            // here can reach this container without blocking; any registration it tries is
            // refused.
            _container.OnProvidersRegistrationIsComplete();
        }

        public void Dispose()
        {
            _container.Dispose();
        }

        private void CheckRegistrationIsOpen()
        {
            if (_isRegistrationComplete)
            {
                throw new InvalidOperationException("The registration of the container's objects is complete.");
            }
        }
    }
}
