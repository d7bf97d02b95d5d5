/*
 * Wraps another container. For each type listed in the overrides it registers a factory that
 * builds the overriding type through Activator instead of using the factory given. Unlisted types,
 * events, completion and disposal pass through unchanged.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Logging;

namespace Enterprise.Common.LiteContainer
{
    /// <summary>
    /// A container whose objects of the overridden types are made of their overriding types, by their constructors
    /// without parameters, instead of by their registered functions.
    /// </summary>
    public sealed class XmlOverriddenLiteContainer : ILiteContainer
    {
        private readonly ILiteContainer _container;
        private readonly IDictionary<Type, Type> _overrides;
        private readonly IComponentLogger _logger;

        public XmlOverriddenLiteContainer(ILiteContainer container, IDictionary<Type, Type> overrides, IComponentLogger logger)
        {
            _container = container;
            _overrides = overrides;
            _logger = logger;
        }

        public event EventHandler ProvidersRegistrationIsComplete
        {
            add { _container.ProvidersRegistrationIsComplete += value; }
            remove { _container.ProvidersRegistrationIsComplete -= value; }
        }

        public Func<T> RegisterSingleton<T>(Func<T> createInstance)
        {
            Type madeType;
            // The key must equal typeof(T) exactly; subclasses or implementations of a key do not
            // match.
            if (!_overrides.TryGetValue(typeof(T), out madeType))
            {
                return _container.RegisterSingleton(createInstance);
            }

            // Type.ToString gives full names, e.g. "A.IFoo is overridden by A.Foo.".
            _logger.WriteInformation(string.Format("{0} is overridden by {1}.", typeof(T), madeType));
            // The given createInstance is never called. madeType needs a public parameterless
            // constructor and must be assignable to T, and a failure of either shows only when
            // this factory runs, not here.
            return _container.RegisterSingleton(() => (T)Activator.CreateInstance(madeType));
        }

        public void OnProvidersRegistrationIsComplete()
        {
            _container.OnProvidersRegistrationIsComplete();
        }

        public void Dispose()
        {
            _container.Dispose();
        }
    }
}
