/*
 * Describes the system state: whether scanning is enabled and which errors affect which servers.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpSystemStateSubset
    {
        bool IsDlpScanningEnabled { get; set; }
        IList<IDlpErroneousServersByErrorType> Issues { get; set; }
    }
}
