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
            var categoriesPicker = new IncludedCategoriesPicker(_resourceProvider.GetString_DlpDashboard_PickCategoriesDialogTitle(), ui.DialogPresenter, ui.HelpExecuter);

            var systemState = new DlpSystemStateViewModel(new DeferredSettingsDialogPresenter(CreateNotificationsSettingsDialogPresenter), configurationManager, _resourceProvider)
            {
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
            var dashboard = new DlpDashboardPaneViewModel(systemState, openedIncidents, openedIncidentsByCategory,
                new DlpStatisticsViewModel(configurationManager, traffic, closedIncidents));

            System.Action refresh = () => ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    var systemStateSubset = configurationManager.Load<IDlpSystemStateSubset>();
                    var openedIncidentsSubset = configurationManager.Load<IDlpOpenedIncidentsStatisticsSubset>();
                    var openedIncidentsByCategorySubset = configurationManager.Load<IDlpOpenedIncidentsByCategoriesStatisticsSubset>();
                    var trafficSubset = configurationManager.Load<IDlpScanningStatisticsSubset>();
                    var closedIncidentsSubset = configurationManager.Load<IDlpClosedIncidentsByCategoriesStatisticsSubset>();
                    _uiJobExecuter.Add(() =>
                    {
                        systemState.DlpSystemState = systemStateSubset;
                        openedIncidents.OpenedIncidentsStatistics = openedIncidentsSubset;
                        openedIncidentsByCategory.OpenedIncidentsByCategoriesStatistics = openedIncidentsByCategorySubset;
                        traffic.Statistics = trafficSubset;
                        closedIncidents.ClosedIncidentsStatistics = closedIncidentsSubset;
                    });
                }
                catch (Exception exception)
                {
                    _messageBoxPresenter.PresentError(exception);
                }
            });
            return CreateScreenNode(_resourceProvider.GetString_SnapIn_DlpDashboardNodeName(), dashboard,
                host =>
                {
                    refresh();
                    return new DlpDashboardPane { DataContext = dashboard };
                },
                CreateRefreshAction(refresh));
        }

        private ISettingsDialogPresenter CreateNotificationsSettingsDialogPresenter()
        {
            var ui = _commonUiServices;
            return new SettingsDialogPresenter(ui.TrackableAsyncOperationPerformer, _resourceProvider, ui.HelpExecuter, new DlpNotificationsSettingsViewFactory(),
                ui.DialogPresenter, CreateDataEditDialogPresenter());
        }

        private IDataEditDialogPresenter CreateDataEditDialogPresenter()
        {
            return new DataEditDialogPresenter(_commonUiServices.HelpExecuter, _commonUiServices.DialogPresenter, new EditingDialogFactory(), true);
        }

        /// <summary>
        /// The screen's action that loads its data from the server again.
        /// </summary>
        private MmcAction CreateRefreshAction(System.Action refresh)
        {
            return new MmcAction(_resourceProvider.GetString_SnapIn_Refresh(), _resourceProvider.GetString_SnapIn_RefreshDescription(), "Refresh")
            {
                Command = new CommandSkeleton(refresh)
            };
        }

        /// <summary>
        /// A settings dialog presenter made when a dialog is first shown: its views are WPF's, whose assemblies a
        /// console without WPF does not have, so composing a screen does not name them.
        /// </summary>
        private sealed class DeferredSettingsDialogPresenter : ISettingsDialogPresenter
        {
            private readonly Lazy<ISettingsDialogPresenter> _presenter;

            public DeferredSettingsDialogPresenter(Func<ISettingsDialogPresenter> createPresenter)
            {
                _presenter = new Lazy<ISettingsDialogPresenter>(createPresenter);
            }

            public void EditData<TViewModel>(string editDialogCaption, TViewModel viewModel, Action<TViewModel> processChanges,
                IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                _presenter.Value.EditData(editDialogCaption, viewModel, processChanges, editStartedQueue);
            }

            public void EditPersistedData<TModel, TViewModel>(string editDialogCaption, string loadDataMessage, Func<TModel> loadData,
                Action<TModel> saveData, Func<TModel, TViewModel> createViewModel, Func<TModel, ValidationResult> validate,
                Func<System.Action> processChanges, IBlockingQueue<EditingViewModel<TViewModel>> editStartedQueue)
                where TViewModel : IValidable
            {
                _presenter.Value.EditPersistedData(editDialogCaption, loadDataMessage, loadData, saveData, createViewModel, validate, processChanges,
                    editStartedQueue);
            }
        }
    }
}
