/*
 * Reports whether licensing is functional by asking the licensing status provider for its current
 * status and, on failure, localizing the reported invalidity reason through the resource provider.
 */
namespace Common.Configuration.Diagnostics {
    using Enterprise.Common.Licensing;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;

    using global::Configuration.SecurityForExchange.Diagnostics;

    /// <summary>
    ///     Сет проверок, необходимых, чтобы определить, работает ли лицензирование.
    /// </summary>
    public sealed class LicenseChecker : ModuleCheckerBase {
        #region Fields

        private readonly ILicensingStatusProvider _licensingProvider;

        /// <summary>
        /// Kept so that the invalidity reason is localized at check time rather than at
        /// construction.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LicenseChecker" /> class.
        /// </summary>
        public LicenseChecker(
            IComponentLogger logger,
            ILicensingStatusProvider licensingProvider,
            IResourceProvider resourceProvider)
            : base(logger) {
            this._licensingProvider = licensingProvider;
            this._resourceProvider = resourceProvider;
        }

        #endregion

        #region Methods

        protected override void FillDiagnosticsDataCore(IModuleDiagnosticsSubset diagnosticsSubset) {
            LicensingStatusInfo licensingStatus = this._licensingProvider.GetLicensingStatusInfo();
            // The flag is copied straight from IsFunctional, and the test below reads it back from
            // the subset.
            diagnosticsSubset.IsModuleWorkingCorrectly = licensingStatus.IsFunctional;
            if (!diagnosticsSubset.IsModuleWorkingCorrectly) {
                // Only a non-functional license sets ErrorMessage; a functional one leaves the
                // existing value untouched.
                diagnosticsSubset.ErrorMessage = licensingStatus.InvalidityReason.GetLocalizedValue(
                    this._resourceProvider);
            }
        }

        #endregion
    }
}
