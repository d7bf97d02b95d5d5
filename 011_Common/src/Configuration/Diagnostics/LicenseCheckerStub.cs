/*
 * Reports licensing as working without any check, setting only the flag and never ErrorMessage.
 */
namespace Common.Configuration.Diagnostics {
    using global::Configuration.SecurityForExchange.Diagnostics;

    public sealed class LicenseCheckerStub : IModuleChecker {
        public void FillDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset) {
            diagnosticsSubset.IsModuleWorkingCorrectly = true;
        }
    }
}
