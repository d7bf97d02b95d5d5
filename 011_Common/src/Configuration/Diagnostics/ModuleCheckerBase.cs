/*
 * Base for module checks: the public FillDiagnosticsData passes the derived
 * FillDiagnosticsDataCore to ExceptionHandling.CriticalExceptionSafeHandle, with the logger's
 * WriteException as the handler, so subclasses implement only the check itself.
 */
namespace Common.Configuration.Diagnostics {
    using Enterprise.Common;
    using Enterprise.Common.Logging;

    using global::Configuration.SecurityForExchange.Diagnostics;

    using PostSharp.Patterns.Contracts;

    /// <summary>
    ///     Базовый класс для проверок модулей.
    /// </summary>
    public abstract class ModuleCheckerBase : IModuleChecker {
        #region Fields

        private readonly IComponentLogger _logger;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The logger is required non-null by contract, since it is the exception handler for every
        /// check.
        /// </summary>
        protected ModuleCheckerBase([PostSharp.Patterns.Contracts.NotNull] IComponentLogger logger) {
            this._logger = logger;
        }

        #endregion

        #region Public Methods and Operators

        public void FillDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset) {
            // If the core throws part-way, the subset keeps whatever fields it had already set
            // before the throw.
            ExceptionHandling.CriticalExceptionSafeHandle(
                () => { this.FillDiagnosticsDataCore(diagnosticsSubset); },
                this.Logger.WriteException);
        }

        #endregion

        #region Properties

        protected IComponentLogger Logger {
            get {
                return this._logger;
            }
        }

        #endregion

        #region Methods

        protected abstract void FillDiagnosticsDataCore(IModuleDiagnosticsSubset diagnosticsSubset);

        #endregion
    }
}
