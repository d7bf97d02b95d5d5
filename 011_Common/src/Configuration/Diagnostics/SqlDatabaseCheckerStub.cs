/*
 * Reports the database as available without opening any connection; ErrorMessage is never set.
 */
namespace Common.Configuration.Diagnostics {
    using global::Configuration.SecurityForExchange.Diagnostics;

    public sealed class SqlDatabaseCheckerStub : IModuleChecker {
        public void FillDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset) {
            diagnosticsSubset.IsModuleWorkingCorrectly = true;
        }
    }
}
