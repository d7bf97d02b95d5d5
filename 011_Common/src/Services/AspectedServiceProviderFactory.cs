/*
 * Decorates a provider factory so that every service object it resolves passes through an aspect
 * applier before it reaches the caller. Each GetProvider call wraps the inner provider in a fresh
 * wrapper, with no caching.
 */
using Enterprise.Common.Aop;
using Enterprise.Common.Services;

namespace Common.Services
{
	public sealed class AspectedServiceProviderFactory : IProviderFactory
	{
		private sealed class ProviderWrapper : IProvider
		{
			private readonly IProvider _provider;

			private readonly IAspectApplier _aspectApplier;

			public ProviderWrapper(IProvider provider, IAspectApplier aspectApplier)
			{
				_provider = provider;
				_aspectApplier = aspectApplier;
			}

			public object GetService(System.Type serviceType)
			{
				// The applier receives the requested service type, not the runtime type of the
				// returned instance.
				return _aspectApplier.Apply(serviceType, _provider.GetService(serviceType));
			}
		}

		private readonly IProviderFactory _providerFactory;

		private readonly IAspectApplier _aspectApplier;

		public AspectedServiceProviderFactory(IProviderFactory providerFactory, IAspectApplier aspectApplier)
		{
			_providerFactory = providerFactory;
			_aspectApplier = aspectApplier;
		}

		public IProvider GetProvider(string serverName)
		{
			return new ProviderWrapper(_providerFactory.GetProvider(serverName), _aspectApplier);
		}
	}
}
