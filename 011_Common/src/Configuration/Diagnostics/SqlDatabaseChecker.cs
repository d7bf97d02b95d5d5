/*
 * Reports whether the database can be reached by handing the connection factory to
 * DatabaseUtilities.CheckDatabaseConnectability with two callbacks. One marks the module as
 * working. The other marks it failing, builds a localized message and logs the exception.
 */
namespace Common.Configuration.Diagnostics {
    using System.Data.Common;

    using Enterprise.Common.DatabaseAccess;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;

    using global::Configuration.SecurityForExchange.Diagnostics;

    /// <summary>
    ///     Сет проверок, необходимых, чтобы определить, доступна ли база данных.
    /// </summary>
    public sealed class SqlDatabaseChecker : ModuleCheckerBase {
        #region Fields

        private readonly IDatabaseConnectionFactory _databaseConnectionFactory;

        /// <summary>
        /// Used only on failure, to build the connection-error text.
        /// </summary>
        private readonly IResourceProvider _resourceProvider;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="SqlDatabaseChecker" /> class.
        /// </summary>
        public SqlDatabaseChecker(
            IComponentLogger logger,
            IDatabaseConnectionFactory databaseConnectionFactory,
            IResourceProvider resourceProvider)
            : base(logger) {
            this._databaseConnectionFactory = databaseConnectionFactory;
            this._resourceProvider = resourceProvider;
        }

        #endregion

        #region Methods

        protected override void FillDiagnosticsDataCore(IModuleDiagnosticsSubset diagnosticsSubset) {
            // CheckDatabaseConnectability decides which callback runs; this method only supplies
            // the handling for each outcome.
            DatabaseUtilities.CheckDatabaseConnectability(
                this._databaseConnectionFactory,
                () => { diagnosticsSubset.IsModuleWorkingCorrectly = true; },
                exception => {
                    diagnosticsSubset.IsModuleWorkingCorrectly = false;
                    // Both the connection string and the exception text are passed into the
                    // localized message.
                    diagnosticsSubset.ErrorMessage =
                        this._resourceProvider.GetString_Dashboard_SqlServerConnectionError(
                            this._databaseConnectionFactory.ConnectionString,
                            exception.Message);
                    // The full exception is logged here, since the subset keeps only its Message.
                    this.Logger.WriteException(exception);
                });
        }

        #endregion
    }
}
