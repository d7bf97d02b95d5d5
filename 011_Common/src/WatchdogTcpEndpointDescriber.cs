namespace Common
{
    using System.Runtime.InteropServices;
    using System.ServiceModel;

    using Enterprise.Common.Aop;
    using Enterprise.Common.Services.Wcf;

    /// <summary>
    /// A class that holds all known parameters for placing watchdog wcf service.
    /// </summary>
    public sealed class WatchdogTcpEndpointDescriber : WcfServiceTcpEndpointDescriber
    {
        /// <summary>
        /// Default service port
        /// </summary>
        public const int WatchdogServicePort = 13100;

        /// <summary>
        /// 'Watchdog' service tcp endpoint
        /// </summary>
        /// <param name="serverName"> A dns name or ip-address of the service machine. </param>
        /// <param name="port"> A port of the service. </param>
        public WatchdogTcpEndpointDescriber([Optional, NotEmpty] string serverName, int port = WatchdogServicePort)
            : base(
                serverName,
                port,
                Constants.CurrentVersionWcfServicePrefix,
                SecurityMode.Transport,
                TransferMode.Streamed,
                false)
        {
        }
    }
}
