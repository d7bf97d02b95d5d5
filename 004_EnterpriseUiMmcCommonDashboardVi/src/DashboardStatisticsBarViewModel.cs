/*
 * Holds one bar of a dashboard statistics chart, passing display settings through from its
 * parameters object and fixing the label text and height at construction.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public sealed class DashboardStatisticsBarViewModel : INotifyPropertyChanged
    {
        private readonly DashboardStatisticsBarParameters _parameters;
        public event PropertyChangedEventHandler PropertyChanged = Actions.DoNothing;

        public DashboardStatisticsBarViewModel(
            DashboardStatisticsBarParameters parameters,
            IFormatProvider formatProvider,
            ulong count,
            ulong totalCount,
            double height)
        {
            _parameters = parameters;

            // A zero total yields 0 instead of dividing by zero; otherwise a count of 3 out of a
            // total of 12 gives 0.25.
            var percent = totalCount != 0 ? (double)count / totalCount : 0.0;
            // The label shows the grouped count, then the share rounded to a whole percent in
            // brackets, so the example above reads 3 followed by 25 percent.
            FormattedValue = string.Format(formatProvider, "{0:N0} ({1:P0})", count, percent);

            Height = height;
        }

        public int DisplayIndex { get { return _parameters.DisplayIndex; } }
        public string Name      { get { return _parameters.Name;         } }
        public Brush Fill       { get { return _parameters.Fill;         } }
        public Brush Stroke     { get { return _parameters.Stroke;       } }

        public string FormattedValue { get; private set; }
        public double Height { get; private set; }
    }
}
