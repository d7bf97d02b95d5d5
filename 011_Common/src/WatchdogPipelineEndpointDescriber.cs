using Enterprise.Common.Services.Wcf;

namespace Common
{
    /// <summary>
    /// A class that holds all known parameters for placing watchdog wcf service.
    /// </summary>
    public sealed class WatchdogPipelineEndpointDescriber : WcfServicePipeEndpointDescriber
    {
        /// <summary>
        /// 'Watchdog' service pipe endpoint
        /// </summary>
        public WatchdogPipelineEndpointDescriber(bool allowAnonymousUsers = false) : base("watchdog", allowAnonymousUsers)
        {
        }
    }
}
