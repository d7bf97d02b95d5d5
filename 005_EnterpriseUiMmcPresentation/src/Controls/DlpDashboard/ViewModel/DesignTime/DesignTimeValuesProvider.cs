/*
 * Supplies fixed sample figures for a DlpTrafficStatisticsViewModel, so a view can show numbers
 * without real scanning data. Each read of TrafficStatistics builds a new view model with the
 * en-US culture. Both the weekly and the monthly slots hold the same OnePeriodStatistics instance,
 * so the two periods show identical figures. The nested classes are minimal settable
 * implementations of the statistics interfaces.
 */
using System.Globalization;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel.DesignTime
{
    public static class DesignTimeValuesProvider
    {
        public static DlpTrafficStatisticsViewModel TrafficStatistics
        {
            get
            {
                // For example, 12,000,000 processed against 410,000 scanned. This single object is
                // shared by both periods below.
                var data = new OnePeriodStatistics
                {
                    NotScannedDueToErrorCount = 1,
                    OpenedIncidentCount = 5,
                    ProcessedCount = 12000000,
                    ScannedCount = 410000,
                    TimedOutCount = 3224
                };

                // A named culture is passed rather than the current one, so the result does not
                // depend on the machine's regional settings.
                var model = new DlpTrafficStatisticsViewModel(CultureInfo.GetCultureInfo("en-US"))
                {
                    Statistics =
                        new Statistics {LastMonthData = data, LastWeekData = data}
                };

                return model;
            }
        }

        #region Nested type: OnePeriodStatistics

        /// <summary>
        /// Public setters exist so the object initializer in TrafficStatistics can fill in the
        /// counts.
        /// </summary>
        private sealed class OnePeriodStatistics : IDlpScanningStatisticsData
        {
            #region IDlpScanningStatisticsData Members

            public int ProcessedCount { get; set; }

            public int ScannedCount { get; set; }

            public int OpenedIncidentCount { get; set; }

            public int TimedOutCount { get; set; }

            public int NotScannedDueToErrorCount { get; set; }

            #endregion
        }

        #endregion

        #region Nested type: Statistics

        /// <summary>
        /// Both properties accept the same data object, and nothing here requires the week and
        /// month figures to differ.
        /// </summary>
        private sealed class Statistics : IDlpScanningStatisticsSubset
        {
            #region IDlpScanningStatisticsSubset Members

            public IDlpScanningStatisticsData LastWeekData { get; set; }

            public IDlpScanningStatisticsData LastMonthData { get; set; }

            #endregion
        }

        #endregion
    }
}
