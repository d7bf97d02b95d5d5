/*
 * Implements the failure statistics sender interface as a no-op, so callers can report failures
 * while nothing is sent.
 */
using System.Runtime.InteropServices;
using Enterprise.Pelnelix.Interfaces.ZufLight;

namespace Enterprise.Common.Cytazo
{
    public sealed class NullServiceSideFailureStatisticsSender : IServiceSideFailureStatisticsSender
    {
        public void SendStatistics(FailedComponentId failedComponentId, FailureKind failureKind,
            [Optional] string additionalInfo)
        { }
    }
}
