/*
 * Template for scanner checks: a derived class first fills the subset with its own scanner result,
 * then this base overrides a passing result when the fallback status provider reports fallback
 * mode. A scanner failure therefore keeps its own message, and the fallback message appears only
 * for a scanner that otherwise works.
 */
namespace Common.Configuration.Diagnostics {
    using Enterprise.Common.Logging;
    using Enterprise.Common.Scanning;
    using Enterprise.Common.Services;

    using global::Configuration.SecurityForExchange.Diagnostics;

    /// <summary>
    ///     Выполняет сет проверок, необходимых, чтобы определить, работает ли модуль фильтрации вложений.
    /// </summary>
    public abstract class FallbackingScannerModuleCheckerBase : ModuleCheckerBase {
        #region Fields

        private readonly string _fallbackMessage;
        private readonly IFallbackStatusProvider _fallbackStatusProvider;

        #endregion

        #region Constructors and Destructors

        protected FallbackingScannerModuleCheckerBase(
            IComponentLogger logger,
            IFallbackStatusProvider fallbackStatusProvider,
            string fallbackMessage)
            : base(logger) {
            this._fallbackStatusProvider = fallbackStatusProvider;
            this._fallbackMessage = fallbackMessage;
        }

        #endregion

        #region Methods

        protected override void FillDiagnosticsDataCore(IModuleDiagnosticsSubset diagnosticsSubset) {
            this.FillScannerDiagnosticsData(diagnosticsSubset);
            // The fallback provider is refreshed and queried only when the scanner passed; for
            // example, scanner OK and fallback on gives false plus the fallback message.
            if (diagnosticsSubset.IsModuleWorkingCorrectly && this._fallbackStatusProvider.RefreshAndReturnFallbackModeStatus()) {
                diagnosticsSubset.IsModuleWorkingCorrectly = false;
                diagnosticsSubset.ErrorMessage = this._fallbackMessage;
            }
        }

        protected abstract void FillScannerDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset);

        #endregion
    }
}
