/*
 * Pairs one module error type with the FQDNs of the servers showing that error.
 */
using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Dlp.Dashboard
{
    public interface IDlpErroneousServersByErrorType
    {
        DlpModuleErrorType ErrorType { get; set; }
        IList<string> AffectedServerFqdnList { get; set; }
    }
}
