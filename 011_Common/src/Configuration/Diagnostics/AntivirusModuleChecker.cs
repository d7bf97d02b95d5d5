/*
 * Checks the antivirus module in two stages. First the engine-status adapter decides whether the
 * scanning engine is in normal mode. Only if it is does the inherited fallback check run, and that
 * check can still mark the module as failing with the fallback message. Both messages are
 * localized once, at construction, and reused on every check.
 */
namespace Common.Configuration.Diagnostics {
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Scanning;
    using Enterprise.Common.Services;

    using global::Configuration.SecurityForExchange.Diagnostics;

    /// <summary>
    ///     Сет проверок, необходимых, чтобы определить, работает ли модуль фильтрации вложений.
    /// </summary>
    public sealed class AntivirusModuleChecker : FallbackingScannerModuleCheckerBase {
        #region Fields

        private readonly EngineStatusProviderToInterceptorCheckerAdapter _interceptorCheckerAdapter;

        #endregion

        #region Constructors and Destructors

        public AntivirusModuleChecker(
            IComponentLogger logger,
            IEngineStatusProvider statusProvider,
            IFallbackStatusProvider fallbackStatusProvider,
            IResourceProvider resourceProvider)
            : base(
                logger,
                fallbackStatusProvider,
                resourceProvider.GetString_ModuleDiagnostics_AntivirusIsInFallbackMode()) {
            this._interceptorCheckerAdapter = new EngineStatusProviderToInterceptorCheckerAdapter(
                logger,
                statusProvider,
                resourceProvider.GetString_ModuleDiagnostics_ErrorOccuredWhenScanningTestMessageForVirus());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs only the engine-status stage; the base class applies the fallback check after this
        /// returns.
        /// </summary>
        protected override void FillScannerDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset) {
            this._interceptorCheckerAdapter.FillDiagnosticsData(diagnosticsSubset);
        }

        #endregion
    }
}
