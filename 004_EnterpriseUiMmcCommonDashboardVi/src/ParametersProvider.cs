/*
 * Base for per-enum bar parameter tables: subclasses call Add for each value, and the indexer then
 * serves lookups. Display index follows the order of Add calls, so registration order decides the
 * bar order in the collection view model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Enterprise.Ui.Mmc.Common.Dashboard.ViewModel
{
    public abstract class ParametersProvider<TEnum> : IDashboardStatisticsBarParametersDescriber<TEnum>
        where TEnum : struct
    {
        protected static readonly Brush GrayFill = new SolidColorBrush(Color.FromRgb(150, 173, 171));
        protected static readonly Brush GreenFill = new SolidColorBrush(Color.FromRgb(172, 217, 90));
        protected static readonly Brush YellowFill = new SolidColorBrush(Color.FromRgb(255, 204, 101));
        protected static readonly Brush GrayStroke = new SolidColorBrush(Color.FromRgb(122, 143, 142));
        protected static readonly Brush GreenStroke = new SolidColorBrush(Color.FromRgb(152, 182, 97));
        protected static readonly Brush YellowStroke = new SolidColorBrush(Color.FromRgb(230, 162, 24));

        /// <summary>
        /// Freezing makes the brushes read-only, so they can be shared across threads and
        /// instances.
        /// </summary>
        static ParametersProvider()
        {
            GrayFill  .Freeze();
            GreenFill .Freeze();
            YellowFill.Freeze();
            GrayStroke  .Freeze();
            GreenStroke .Freeze();
            YellowStroke.Freeze();
        }

        private readonly IDictionary<TEnum, DashboardStatisticsBarParameters> _dictionary =
            new Dictionary<TEnum, DashboardStatisticsBarParameters>();

        public DashboardStatisticsBarParameters this[TEnum key]
        {
            // Throws KeyNotFoundException for a value never passed to Add, which makes the
            // collection view model fail on that enum value.
            get { return _dictionary[key]; }
        }

        protected void Add(TEnum key, string name, Brush fill, Brush stroke)
        {
            // The index is the count before insertion, so the third Add gets 2. Adding the same
            // key twice throws ArgumentException.
            _dictionary.Add(key, new DashboardStatisticsBarParameters(_dictionary.Count, name, fill, stroke));
        }
    }
}
