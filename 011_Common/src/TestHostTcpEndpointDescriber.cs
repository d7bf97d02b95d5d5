/*
 * Describes the TCP endpoint of the test host WCF service. It defaults to the local machine and a
 * fixed port, and always uses the current-version service prefix.
 */
using Enterprise.Common.Aop;
using Enterprise.Common.Services.Wcf;

namespace Common
{
    public class TestHostTcpEndpointDescriber : WcfServiceTcpEndpointDescriber
    {
        private const int TestHostServicePort = 13105;

        public TestHostTcpEndpointDescriber([NotEmptyAttribute] string serverName = "localhost", int port = TestHostServicePort)
            : base(serverName, port, Constants.CurrentVersionWcfServicePrefix)
        {
        }
    }
}
