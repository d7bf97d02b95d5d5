/*
 * Immutable display settings for one statistics bar: its sort position, label, and fill and
 * outline brushes, all set in the constructor and read through DashboardStatisticsBarViewModel.
 */
using System.Windows.Media;

namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public sealed class DashboardStatisticsBarParameters
    {
        public DashboardStatisticsBarParameters(int displayIndex, string name, Brush fill, Brush stroke)
        {
            DisplayIndex = displayIndex;
            Name = name;
            Fill = fill;
            Stroke = stroke;
        }

        public int DisplayIndex { get; private set; }
        public string Name      { get; private set; }
        public Brush Fill       { get; private set; }
        public Brush Stroke     { get; private set; }
    }
}
