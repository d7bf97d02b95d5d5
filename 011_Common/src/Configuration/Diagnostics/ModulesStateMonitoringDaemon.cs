/*
 * Polls dashboard brief data every thirty seconds and writes event log entries when the state of
 * any of seven product components changes. Each poll compares the fresh data with the snapshot
 * kept from the previous poll, one component at a time, through LogIfModuleStateChanged, which
 * uses the new state to decide whether to log and at what severity. The two database components
 * get their own event id and take their state text from GetLocalizedSqlState; the others use the
 * attribute-based enum localization. The snapshot is replaced only after all comparisons have run.
 */
namespace Common.Configuration.Diagnostics {
    using System;

    using Common.Dashboard;
    using Common.Logging;

    using Enterprise.Common;
    using Enterprise.Common.Localizing;
    using Enterprise.Common.Logging;
    using Enterprise.Common.Threading;

    /// <summary>
    ///     Демон мониторинга состояния ядра RENVILIA.
    /// </summary>
    public class ModulesStateMonitoringDaemon : Daemon {
        #region Fields

        /// <summary>
        /// Cleared to pause monitoring; while false, Poll neither fetches data nor replaces the
        /// snapshot, so after re-enabling, changes are measured against the last snapshot taken
        /// while enabled.
        /// </summary>
        private bool _isEnabled = true;

        /// <summary>
        /// Snapshot from the previous poll; the first Poll compares against this newly constructed
        /// instance.
        /// </summary>
        private DashboardBriefData _dashboardBriefData = new DashboardBriefData();

        private readonly IDashboardDataProvider _dashboardDateProvider;

        private readonly IEventLogLogger _eventLog;

        private readonly IResourceProvider _resourceProvider;

        #endregion

        #region Constructors and Destructors

        public ModulesStateMonitoringDaemon(
            IDashboardDataProvider dashboardDateProvider,
            IEventLogLogger eventLogLogger,
            IResourceProvider resourceProvider,
            IDelayedJobExecuter delayedJobExecuter)
            : base(delayedJobExecuter) {
            this._dashboardDateProvider = dashboardDateProvider;
            this._eventLog = eventLogLogger;
            this._resourceProvider = resourceProvider;
            // Started last, so every field that Poll reads is already assigned.
            this.StartJob();
        }

        #endregion

        #region Public Properties

        public bool IsEnabled {
            get {
                return this._isEnabled;
            }
            set {
                this._isEnabled = value;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Fixed thirty-second period; a state that changes and changes back between two polls goes
        /// unseen, since only snapshots are compared.
        /// </summary>
        protected override TimeSpan PollPeriod {
            get {
                return TimeSpan.FromSeconds(30);
            }
        }

        #endregion

        #region Methods

       /// <summary>
       /// Each component passes its own component name and message builder. Both antivirus entries
       /// share the antivirus message text, and the two database entries use SqlStatusChanged
       /// instead of ModuleStatusChanged.
       /// </summary>
       protected override void Poll() {
            if (!this.IsEnabled) {
                return;
            }

            // Fetched once per poll, so all seven comparisons read the same object.
            var freshDashboardBriefData = this._dashboardDateProvider.ProvideBriefData();

            this.LogIfModuleStateChanged(
                this._dashboardBriefData.DeploymentDetails.Antispam,
                freshDashboardBriefData.DeploymentDetails.Antispam,
                EventLogEventId.ModuleStatusChanged,
                "AntispamScanner",
                newModuleState => this._resourceProvider.GetString_ModuleDiagnostics_AntispamModuleState(this.GetLocalizedModuleState(newModuleState)));

            this.LogIfModuleStateChanged(
                this._dashboardBriefData.DeploymentDetails.AttachmentFiltering,
                freshDashboardBriefData.DeploymentDetails.AttachmentFiltering,
                EventLogEventId.ModuleStatusChanged,
                "AttachmentFiltering",
                newModuleState =>
                    this._resourceProvider.GetString_ModuleDiagnostics_AttachmentFilteringModuleState(
                        this.GetLocalizedModuleState(newModuleState)));

            this.LogIfModuleStateChanged(
                this._dashboardBriefData.DeploymentDetails.DlpScanner,
                freshDashboardBriefData.DeploymentDetails.DlpScanner,
                EventLogEventId.ModuleStatusChanged,
                "Dlp",
                newModuleState => this._resourceProvider.GetString_ModuleDiagnostics_DlpModuleState(this.GetLocalizedModuleState(newModuleState)));

            this.LogIfModuleStateChanged(
                this._dashboardBriefData.DeploymentDetails.MailboxAntivirus,
                freshDashboardBriefData.DeploymentDetails.MailboxAntivirus,
                EventLogEventId.ModuleStatusChanged,
                "AntivirusMailboxAgent",
                newModuleState =>
                    this._resourceProvider.GetString_ModuleDiagnostics_AntivirusModuleState(
                        this.GetLocalizedModuleState(newModuleState)));

            this.LogIfModuleStateChanged(
                this._dashboardBriefData.DeploymentDetails.TransportAntivirus,
                freshDashboardBriefData.DeploymentDetails.TransportAntivirus,
                EventLogEventId.ModuleStatusChanged,
                "AntivirusTransportAgent",
                newModuleState =>
                    this._resourceProvider.GetString_ModuleDiagnostics_AntivirusModuleState(
                        this.GetLocalizedModuleState(newModuleState)));

            // Database states go through GetLocalizedSqlState, which accepts only Running,
            // NotInstalled and WorksWithErrors.
            this.LogIfModuleStateChanged(
                this._dashboardBriefData.DeploymentDetails.DlpIncidentDatabase,
                freshDashboardBriefData.DeploymentDetails.DlpIncidentDatabase,
                EventLogEventId.SqlStatusChanged,
                "DlpDatabase",
                newModuleState =>
                this._resourceProvider.GetString_ModuleDiagnostics_DlpDatabaseState(this.GetLocalizedSqlState(newModuleState)));

            this.LogIfModuleStateChanged(
                this._dashboardBriefData.DeploymentDetails.SqlServer,
                freshDashboardBriefData.DeploymentDetails.SqlServer,
                EventLogEventId.SqlStatusChanged,
                "Database",
                newModuleState => this._resourceProvider.GetString_ModuleDiagnostics_DatabaseState(this.GetLocalizedSqlState(newModuleState)));

            // Replaced only after all comparisons, so an exception in any of them leaves the
            // previous snapshot for the next poll to compare against again.
            this._dashboardBriefData = freshDashboardBriefData;
        }

        /// <summary>
        /// Localizes the state through the attributes on ProductComponentState, looked up via the
        /// resource provider.
        /// </summary>
        private string GetLocalizedModuleState(ProductComponentState moduleState) {
            return AttributeBasedEnumValueLocalizer<ProductComponentState>.GetLocalizedValue(
                moduleState,
                this._resourceProvider);
        }

        /// <summary>
        /// Running maps to a dedicated SQL-available string, NotInstalled and WorksWithErrors use
        /// the generic state text, and any other value, such as TurnedOff, throws
        /// ContractViolationException.
        /// </summary>
        private string GetLocalizedSqlState(ProductComponentState sqlState) {
            switch (sqlState) {
                case ProductComponentState.Running:
                    return this._resourceProvider.GetString_ModuleDiagnostics_SqlAvaliable();

                case ProductComponentState.NotInstalled:
                case ProductComponentState.WorksWithErrors:
                    return this.GetLocalizedModuleState(sqlState);

                default:
                    throw new ContractViolationException(string.Format(
                        "{0} is incorrect value for DB component state",
                        sqlState));
            }
        }

        /// <summary>
        /// Old and new states come from the same component in the previous and fresh snapshots. The
        /// message builder is called only when an entry is written, and it receives the new state.
        /// </summary>
        private void LogIfModuleStateChanged(
            ProductComponentStateWithDescription oldModuleState,
            ProductComponentStateWithDescription newModuleState,
            int eventId,
            string componentName,
            Func<ProductComponentState, string> getModuleStateChangeMessage) {
            // Only State is compared, so a changed ErrorMessage while a component stays in
            // WorksWithErrors writes nothing.
            if (oldModuleState.State == newModuleState.State) {
                return;
            }

            // Moving to NotInstalled or ImpossibleToInstall is silent, as is a return to Running
            // from any state other than TurnedOff or WorksWithErrors. For example, NotInstalled to
            // Running writes nothing, while TurnedOff to Running writes an Information entry.
            switch (newModuleState.State) {
                case ProductComponentState.NotInstalled:
                case ProductComponentState.ImpossibleToInstall:
                    return;

                case ProductComponentState.TurnedOff:
                    // Turning a component off is logged at Information severity, not Warning, with
                    // only the localized state text.
                    this._eventLog.Write(
                        getModuleStateChangeMessage(newModuleState.State),
                        EventSeverity.Information,
                        componentName,
                        eventId);

                    break;

                // Warnings add the component's error message on a new line after the localized
                // state text.
                case ProductComponentState.WorksWithErrors:
                    this._eventLog.Write(
                        getModuleStateChangeMessage(newModuleState.State) + Environment.NewLine
                        + newModuleState.ErrorMessage,
                        EventSeverity.Warning,
                        componentName,
                        eventId);

                    break;

                case ProductComponentState.Running:
                    if (oldModuleState.State == ProductComponentState.TurnedOff
                        || oldModuleState.State == ProductComponentState.WorksWithErrors) {
                        this._eventLog.Write(
                            getModuleStateChangeMessage(newModuleState.State),
                            EventSeverity.Information,
                            componentName,
                            eventId);
                    }

                    break;

                // Reached only after a real state change, so an unlisted state that stays the same
                // never throws here.
                default:
                    throw new InvalidEnumValueException(newModuleState.State);
            }
        }

        #endregion
    }
}
