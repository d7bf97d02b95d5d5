/*
 * Turns the engine's normal-mode flag into module diagnostics, and reports a failing engine with
 * one fixed message given at construction instead of any detail from the status provider.
 */
namespace Common.Configuration.Diagnostics {
    using Enterprise.Common.Logging;
    using Enterprise.Common.Scanning;

    using global::Configuration.SecurityForExchange.Diagnostics;

    using PostSharp.Patterns.Contracts;

    /// <summary>
    ///     Предоставляет статус перехватчика для сокрытия детальной информации об ошибках перехватчика.
    /// </summary>
    public class EngineStatusProviderToInterceptorCheckerAdapter : ModuleCheckerBase {
        #region Fields

        /// <summary>
        /// Fixed at construction and required non-null by the contract on the constructor
        /// parameter.
        /// </summary>
        private readonly string _errorMessage;

        private readonly IEngineStatusProvider _statusProvider;

        #endregion

        #region Constructors and Destructors

        public EngineStatusProviderToInterceptorCheckerAdapter(
            IComponentLogger logger,
            IEngineStatusProvider statusProvider,
            [NotNull] string errorMessage)
            : base(logger) {
            this._statusProvider = statusProvider;
            this._errorMessage = errorMessage;
        }

        #endregion

        #region Methods

        protected override void FillDiagnosticsDataCore(IModuleDiagnosticsSubset diagnosticsSubset) {
            // Success only sets the flag; ErrorMessage keeps whatever value the subset already
            // had.
            if (this._statusProvider.CheckEngineIsInNormalMode()) {
                diagnosticsSubset.IsModuleWorkingCorrectly = true;
                return;
            }

            // Every non-normal mode yields this same message, so readers of the subset cannot tell
            // which engine fault occurred.
            diagnosticsSubset.IsModuleWorkingCorrectly = false;
            diagnosticsSubset.ErrorMessage = this._errorMessage;
        }

        #endregion
    }
}
