/*
 * Fills the diagnostics subset by running one module checker per component, each on its own new
 * module subset created through the object creator. The checkers come as factories that are
 * invoked on every construction, so each call uses a checker obtained from its factory instead of
 * one held by this provider. The checks run one after another in the written order.
 */
namespace Common.Configuration.Diagnostics {
    using System;

    using Enterprise.Configuration;
    using Enterprise.Configuration.Storage;

    using global::Configuration.SecurityForExchange.Diagnostics;

    public sealed class RenviliaDiagnosticsSubsetProvider : ReadonlyOnTheFlyConstructingSubsetStorage<IRenviliaDiagnosticsSubset> {
        #region Fields

        private readonly Func<IModuleChecker> _antispamScannerChecker;

        private readonly Func<IModuleChecker> _antivirusScannerChecker;

        private readonly Func<IModuleChecker> _dlpDatabaseChecker;

        private readonly Func<IModuleChecker> _dlpLicenseChecker;

        private readonly Func<IModuleChecker> _dlpScannerChecker;

        private readonly Func<IModuleChecker> _sqlDatabaseChecker;

        #endregion

        #region Constructors and Destructors

        public RenviliaDiagnosticsSubsetProvider(
            IObjectCreator objectCreator,
            Func<IModuleChecker> antispamScannerChecker,
            Func<IModuleChecker> antivirusScannerChecker,
            Func<IModuleChecker> dlpScannerChecker,
            Func<IModuleChecker> sqlDatabaseChecker,
            Func<IModuleChecker> dlpDatabaseChecker,
            Func<IModuleChecker> dlpLicenseChecker)
            : base(objectCreator) {
            this._antivirusScannerChecker = antivirusScannerChecker;
            this._dlpScannerChecker = dlpScannerChecker;
            this._sqlDatabaseChecker = sqlDatabaseChecker;
            this._dlpDatabaseChecker = dlpDatabaseChecker;
            this._dlpLicenseChecker = dlpLicenseChecker;
            this._antispamScannerChecker = antispamScannerChecker;
        }

        #endregion

        #region Methods

        /// <summary>
        /// AttachmentFiltering is not checked on its own: it refers to the very same object as
        /// AntivirusScanner, so both always show identical results, and a change made through one
        /// is visible through the other.
        /// </summary>
        protected override void ConstructSubset(IRenviliaDiagnosticsSubset subset) {
            subset.AntivirusScanner = this.CreateDiagnosticsSubset(this._antivirusScannerChecker());
            subset.AttachmentFiltering = subset.AntivirusScanner;
            subset.AntispamScanner = this.CreateDiagnosticsSubset(this._antispamScannerChecker());
            subset.DlpScanner = this.CreateDiagnosticsSubset(this._dlpScannerChecker());
            subset.SqlServer = this.CreateDiagnosticsSubset(this._sqlDatabaseChecker());
            subset.DlpIncidentDatabase = this.CreateDiagnosticsSubset(this._dlpDatabaseChecker());
            subset.DlpLicense = this.CreateDiagnosticsSubset(this._dlpLicenseChecker());
        }

        /// <summary>
        /// Each result is a fresh object from the object creator, so no component's flags or
        /// message carry over into another's.
        /// </summary>
        private IModuleDiagnosticsSubset CreateDiagnosticsSubset(IModuleChecker moduleChecker) {
            var result = this.ObjectCreator.CreateObject<IModuleDiagnosticsSubset>();
            moduleChecker.FillDiagnosticsData(result);

            return result;
        }

        #endregion
    }
}
