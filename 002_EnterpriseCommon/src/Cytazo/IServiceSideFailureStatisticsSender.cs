using System.Runtime.InteropServices;
using Enterprise.Pelnelix.Interfaces.ZufLight;

namespace Enterprise.Common.Cytazo
{
    /// <summary>
    /// Sends the statistics of a failure of a service-side component.
    /// </summary>
    public interface IServiceSideFailureStatisticsSender
    {
        void SendStatistics(FailedComponentId failedComponentId, FailureKind failureKind, [Optional] string additionalInfo);
    }
}
