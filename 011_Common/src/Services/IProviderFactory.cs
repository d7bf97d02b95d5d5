/*
 * Returns an IProvider for a server identified by its FQDN string.
 */
using Enterprise.Common.Services;

namespace Common.Services
{
    public interface IProviderFactory
    {
        IProvider GetProvider(string serverFqdn);
    }
}
