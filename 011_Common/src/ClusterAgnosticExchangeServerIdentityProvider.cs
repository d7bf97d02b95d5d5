/*
 * Reports a fixed server identifier: the host name given to the constructor, which must not be
 * empty.
 */
using Enterprise.Common;

namespace Common
{
    public class ClusterAgnosticExchangeServerIdentityProvider : IExchangeServerIdentityProvider
    {
        public ClusterAgnosticExchangeServerIdentityProvider(string serverHostName)
        {
            Guard.CheckNotEmpty(serverHostName, "serverHostName");

            ServerIdentifier = serverHostName;
        }

        public string ServerIdentifier { get; private set; }
    }
}
