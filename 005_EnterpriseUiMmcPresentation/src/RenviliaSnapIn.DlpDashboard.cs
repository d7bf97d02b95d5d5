/*
 * Builds the scope node for one server's DLP dashboard screen. Five chart view models are combined
 * into one DlpDashboardPaneViewModel, and each starts with a subset object made by
 * _subsetTypeManager. One refresh delegate loads all five subsets from the connection's
 * configuration manager inside LoadInBackground, then adds a single job to _uiJobExecuter that
 * assigns them together. The node calls that delegate when it creates its view and again from its
 * Refresh action.
 */
using System;
using System.Globalization;
using System.Threading;
using Enterprise.Common.Localizing;
using Enterprise.Common.Threading;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.View;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.MmcActions;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the DLP dashboard: the system state, the open incidents, the open
        /// incidents by category, the traffic and the closed incidents by category, from the server's statistics and
        /// state subsets. They are empty until loaded, which is done when the screen is shown and on Refresh. The
        /// notification settings are the server's; the charts' categories and the period are the user's, on the
        /// console.
        /// </summary>
        private ScopeNode CreateDlpDashboardNode(ServerConnection connection)
        {
            var ui = _commonUiServices;
            var configurationManager = connection.ConfigurationManager;
            var formatProvider = CultureInfo.CurrentCulture;
            // A single picker instance is shared by the opened-by-category and closed-by-category
            // charts, so both open the same dialog with the same title, presenter and help.
            var categoriesPicker = new IncludedCategoriesPicker(_resourceProvider.GetString_DlpDashboard_PickCategoriesDialogTitle(), ui.DialogPresenter, ui.HelpExecuter);

            // CreateSettingsDialogPresenter is not called here: only a delegate that calls it goes
            // to DeferredSettingsDialogPresenter.
            var systemState = new DlpSystemStateViewModel(new DeferredSettingsDialogPresenter(() => CreateSettingsDialogPresenter(new DlpNotificationsSettingsViewFactory())), configurationManager, _resourceProvider)
            {
                // Each view model gets an object from _subsetTypeManager rather than null, so the
                // pane has something to bind to before the first load ends.
                DlpSystemState = _subsetTypeManager.CreateObject<IDlpSystemStateSubset>()
            };
            var openedIncidents = new OpenedIncidentsStatisticsViewModel
            {
                OpenedIncidentsStatistics = _subsetTypeManager.CreateObject<IDlpOpenedIncidentsStatisticsSubset>()
            };
            var openedIncidentsByCategory = new OpenedIncidentsByCategoryStatisticsViewModel(categoriesPicker, configurationManager, _resourceProvider, formatProvider)
            {
                OpenedIncidentsByCategoriesStatistics = _subsetTypeManager.CreateObject<IDlpOpenedIncidentsByCategoriesStatisticsSubset>()
            };
            var traffic = new DlpTrafficStatisticsViewModel(formatProvider)
            {
                Statistics = _subsetTypeManager.CreateObject<IDlpScanningStatisticsSubset>()
            };
            var closedIncidents = new DlpClosedIncidentsByCategoriesStatisticsViewModel(configurationManager, categoriesPicker, _resourceProvider, formatProvider)
            {
                ClosedIncidentsStatistics = _subsetTypeManager.CreateObject<IDlpClosedIncidentsByCategoriesStatisticsSubset>()
            };
            // Traffic and closed incidents sit under DlpStatisticsViewModel, which also gets the
            // configuration manager; the other three go to the pane directly.
            var dashboard = new DlpDashboardPaneViewModel(systemState, openedIncidents, openedIncidentsByCategory,
                new DlpStatisticsViewModel(configurationManager, traffic, closedIncidents));

            System.Action refresh = () => LoadInBackground(() =>
            {
                // All five loads run before any view model changes, so the charts never mix old
                // and new data; if one Load throws, the UI job is never added and every chart
                // keeps its previous subset.
                var systemStateSubset = configurationManager.Load<IDlpSystemStateSubset>();
                var openedIncidentsSubset = configurationManager.Load<IDlpOpenedIncidentsStatisticsSubset>();
                var openedIncidentsByCategorySubset = configurationManager.Load<IDlpOpenedIncidentsByCategoriesStatisticsSubset>();
                var trafficSubset = configurationManager.Load<IDlpScanningStatisticsSubset>();
                var closedIncidentsSubset = configurationManager.Load<IDlpClosedIncidentsByCategoriesStatisticsSubset>();
                // The five results are captured and assigned in one job, so bindings see all five
                // new values in the same pass.
                _uiJobExecuter.Add(() =>
                {
                    systemState.DlpSystemState = systemStateSubset;
                    openedIncidents.OpenedIncidentsStatistics = openedIncidentsSubset;
                    openedIncidentsByCategory.OpenedIncidentsByCategoriesStatistics = openedIncidentsByCategorySubset;
                    traffic.Statistics = trafficSubset;
                    closedIncidents.ClosedIncidentsStatistics = closedIncidentsSubset;
                });
            });
            return CreateScreenNode(_resourceProvider.GetString_SnapIn_DlpDashboardNodeName(), dashboard,
                host =>
                {
                    // Each view creation starts a new load, and every view shares the one
                    // dashboard view model, so a reopened view shows the old data until the load
                    // finishes.
                    refresh();
                    return new DlpDashboardPane { DataContext = dashboard };
                },
                CreateRefreshAction(refresh));
        }
    }
}
