namespace Common.Configuration.Diagnostics {
    using System;

    using global::Configuration.SecurityForExchange.Diagnostics;

    using PostSharp.Patterns.Contracts;

    /// <summary>
    ///     Выполняет проверку модуля согласно проверкам, переданным в конструктор.
    /// </summary>
    public sealed class AggregatedModuleChecker : IModuleChecker {
        #region Fields

        private readonly Func<IModuleChecker>[] _checkers;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="AggregatedModuleChecker" /> class.
        /// </summary>
        /// <param name="checkers">Проверки модуля.</param>
        public AggregatedModuleChecker([NotNull] params Func<IModuleChecker>[] checkers) {
            this._checkers = checkers;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Runs the checkers in the given order against the same subset and stops at the first one
        /// that leaves the module marked as not working, so its error message is the one kept. Each
        /// factory is called only when its turn comes; an empty array leaves the subset untouched.
        /// </summary>
        public void FillDiagnosticsData(IModuleDiagnosticsSubset diagnosticsSubset) {
            foreach (Func<IModuleChecker> checker in this._checkers) {
                checker().FillDiagnosticsData(diagnosticsSubset);
                if (!diagnosticsSubset.IsModuleWorkingCorrectly) {
                    break;
                }
            }
        }

        #endregion
    }
}
