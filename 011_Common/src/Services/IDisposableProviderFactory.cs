/*
 * Returns an IDisposableServiceProvider for a server identified by its FQDN.
 */
using Enterprise.Common.Services.Wcf;

namespace Common.Services
{
    public interface IDisposableProviderFactory
    {
        IDisposableServiceProvider GetProvider(string serverFqdn);
    }
}
