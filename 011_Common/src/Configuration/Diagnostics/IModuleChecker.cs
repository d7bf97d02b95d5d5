/*
 * Fills a diagnostics subset that the caller creates and passes in.
 */
using global::Configuration.SecurityForExchange.Diagnostics;

namespace Common.Configuration.Diagnostics
{
    public interface IModuleChecker
    {
        void FillDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset);
    }
}
