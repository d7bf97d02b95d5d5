using System;
using System.Collections.Generic;
using Enterprise.Common.Logging;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// A container whose singletons are made on their first request, once, and disposed with it in the reverse
    /// order of their making.
    /// </summary>
    public sealed class LiteIocContainer : ILiteContainer
    {
        private readonly IComponentLogger _logger;
        private readonly object _sync = new object();
        private readonly List<object> _createdInstances = new List<object>();
        private bool _disposed;

        public LiteIocContainer(IComponentLogger logger)
        {
            _logger = logger;
        }

        public event EventHandler ProvidersRegistrationIsComplete;

        public Func<T> RegisterSingleton<T>(Func<T> createInstance)
        {
            var instance = new Lazy<T>(() => Create(createInstance));
            return () => instance.Value;
        }

        public void OnProvidersRegistrationIsComplete()
        {
            EventHandler handler = ProvidersRegistrationIsComplete;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Disposes the made objects, the last made first; an object that fails to dispose is logged and the
        /// others are still disposed.
        /// </summary>
        public void Dispose()
        {
            object[] instances;
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                instances = _createdInstances.ToArray();
            }

            for (int index = instances.Length - 1; index >= 0; index--)
            {
                var disposable = instances[index] as IDisposable;
                if (disposable == null)
                {
                    continue;
                }

                try
                {
                    disposable.Dispose();
                }
                catch (Exception exception)
                {
                    _logger.WriteException(exception);
                }
            }
        }

        private T Create<T>(Func<T> createInstance)
        {
            T instance = createInstance();
            lock (_sync)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(nameof(LiteIocContainer));
                }

                _createdInstances.Add(instance);
            }

            return instance;
        }
    }
}
