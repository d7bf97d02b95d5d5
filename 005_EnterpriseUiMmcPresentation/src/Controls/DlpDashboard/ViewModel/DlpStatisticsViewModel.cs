/*
 * Lets the dashboard switch its statistics between a weekly and a monthly period and keeps both
 * child statistics view models on the same period. It stores the choice in the dashboard
 * preferences through the configuration manager. Every period assignment goes through one private
 * setter that pushes the value to the children, saves it, and re-evaluates both switch commands.
 */
using System.Diagnostics.CodeAnalysis;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class DlpStatisticsViewModel : ViewModelBase
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Checked via code contract")]
        public DlpStatisticsViewModel(IConfigurationManager configurationManager,
            DlpTrafficStatisticsViewModel trafficStatistics,
            DlpClosedIncidentsByCategoriesStatisticsViewModel closedIncidentsByCategoriesStatistics)
        {
            _configurationManager = configurationManager;
            trafficStatisticsViewModel = trafficStatistics;
            closedIncidentsByCategoriesStatisticsViewModel = closedIncidentsByCategoriesStatistics;

            // Each switch command is enabled only while the other period is current, and any
            // period other than Week or Month disables both. The commands and children must be
            // assigned before the period is first set, because the setter uses them.
            switchToMonthPeriod = new CommandSkeleton(() => StatisticsPeriod = StatisticsPeriod.Month,
                                                      () => StatisticsPeriod == StatisticsPeriod.Week);
            switchToWeekPeriod = new CommandSkeleton(() => StatisticsPeriod = StatisticsPeriod.Week,
                                                     () => StatisticsPeriod == StatisticsPeriod.Month);
            // The saved period goes through the setter, so construction also writes it straight
            // back to the preferences.
            StatisticsPeriod = _configurationManager.Load<IDlpStatisticsDashboardPreferencesSubset>().Period;
        }

        public IRaisableCommand SwitchToMonthPeriod
        {
            get { return switchToMonthPeriod; }
        }

        public IRaisableCommand SwitchToWeekPeriod
        {
            get { return switchToWeekPeriod; }
        }

        public DlpTrafficStatisticsViewModel TrafficStatistics
        {
            get { return trafficStatisticsViewModel; }
        }

        public DlpClosedIncidentsByCategoriesStatisticsViewModel ClosedIncidentsByCategoriesStatistics
        {
            get { return closedIncidentsByCategoriesStatisticsViewModel; }
        }

        private StatisticsPeriod StatisticsPeriod
        {
            get { return statisticsPeriod; }
            // There is no equality check, so each assignment updates the children, persists the
            // value and raises CanExecuteChanged. For example, starting from Week,
            // SwitchToMonthPeriod sets Month, both children get Month and Month is saved; the
            // month command then becomes disabled and the week command enabled.
            set
            {
                statisticsPeriod = value;

                TrafficStatistics.Period = value;
                ClosedIncidentsByCategoriesStatistics.Period = value;

                UpdateDashboardPreferences();
                OnPeriodChanged();
            }
        }
        
        private void OnPeriodChanged()
        {
            SwitchToMonthPeriod.RaiseCanExecuteChanged();
            SwitchToWeekPeriod.RaiseCanExecuteChanged();
        }

        private void UpdateDashboardPreferences()
        {
            _configurationManager.Modify<IDlpStatisticsDashboardPreferencesSubset>(
                pref => { pref.Period = statisticsPeriod; });
        }

        private readonly IRaisableCommand switchToMonthPeriod;
        private readonly IRaisableCommand switchToWeekPeriod;
        private readonly DlpTrafficStatisticsViewModel trafficStatisticsViewModel;
        private readonly DlpClosedIncidentsByCategoriesStatisticsViewModel closedIncidentsByCategoriesStatisticsViewModel;
        private StatisticsPeriod statisticsPeriod;
        private readonly IConfigurationManager _configurationManager;
    }
}
