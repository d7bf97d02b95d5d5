/*
 * Adapts a factory of disposable providers to the plain provider factory interface. It keeps one
 * provider per server FQDN in a synchronized cache, so repeated requests for the same server share
 * that provider.
 */
using System;
using System.Linq;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;
using Enterprise.Common.Threading.SynchronizedCollections;

namespace Common.Services
{
	public sealed class DisposableProviderFactoryAdapter : IProviderFactory, IDisposable
	{
		private readonly IDisposableProviderFactory _disposableProviderFactory;

		private readonly SynchronizedDictionary<string, IDisposableServiceProvider> _providersCache = new SynchronizedDictionary<string, IDisposableServiceProvider>();

		public DisposableProviderFactoryAdapter(IDisposableProviderFactory disposableProviderFactory)
		{
			_disposableProviderFactory = disposableProviderFactory;
		}

		public IProvider GetProvider(string serverFqdn)
		{
			return _providersCache.GetOrCreateValue(serverFqdn, () => _disposableProviderFactory.GetProvider(serverFqdn));
		}

		public void Dispose()
		{
			// Disposes every cached provider, including those already handed out to callers.
			foreach (IDisposableServiceProvider item in _providersCache.Select(pair => pair.Value))
			{
				item.Dispose();
			}
		}
	}
}
