/*
 * Each call returns a new local service provider bound to the server's watchdog TCP endpoint on
 * the configured port.
 */
using Enterprise.Common.Services.Wcf;

namespace Common.Services
{
	public sealed class WatchdogProviderFactory : IDisposableProviderFactory
	{
		private readonly int _port;

		public WatchdogProviderFactory(int port = WatchdogTcpEndpointDescriber.WatchdogServicePort)
		{
			_port = port;
		}

		public IDisposableServiceProvider GetProvider(string serverFqdn)
		{
			return new LocalServiceProvider(new WatchdogTcpEndpointDescriber(serverFqdn, _port));
		}
	}
}
