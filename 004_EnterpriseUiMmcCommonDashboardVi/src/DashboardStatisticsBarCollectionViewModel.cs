/*
 * Builds the bar list and formatted total for a dashboard statistics chart over an enum of
 * categories. The constructor makes one bar view model per enum value, pairing that value's
 * display parameters with its count, the shared total and a caller-supplied height, then sorts the
 * bars by display index. Both results are set once and never change afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.Helpers.FlaggedEnum;
using Enterprise.Statistics.Dashboard;

namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public sealed class DashboardStatisticsBarCollectionViewModel<TEnum> : IDashboardStatisticsBarCollectionViewModel, INotifyPropertyChanged
        where TEnum : struct
    {
        public event PropertyChangedEventHandler PropertyChanged = Actions.DoNothing;

        public DashboardStatisticsBarCollectionViewModel(
            ComponentStatistics<TEnum> componentStatistics,
            IDashboardStatisticsBarParametersDescriber<TEnum> parametersProvider,
            IFormatProvider formatProvider,
            Func<TEnum, double> getHeight)
        {
            Items = EnumExtensions.GetValues<TEnum>()
                .Select(verdict => new DashboardStatisticsBarViewModel(
                    parametersProvider[verdict],
                    formatProvider,
                    componentStatistics[verdict],
                    componentStatistics.Total,
                    getHeight(verdict)))
                .OrderBy(item => item.DisplayIndex)
                .ToList();

            // N0 gives a grouped whole number with no decimals, so 12345 becomes 12,345 under an
            // en-US culture.
            Total = componentStatistics.Total.ToString("N0", formatProvider);
        }

        public IEnumerable<DashboardStatisticsBarViewModel> Items { get; private set; }
        public string Total { get; private set; }
    }
}
