using System.Linq;

namespace Enterprise.Ui.Mmc.Presentation.Helpers
{
    /// <summary>
    /// Figures of the dashboard's statistics.
    /// </summary>
    public static class StatisticsUtils
    {
        /// <summary>
        /// Percentages rounded one by one may total 99 or 101; the largest takes up the difference so that they total
        /// 100. Percentages that are all zero (nothing counted) stay zero.
        /// </summary>
        public static int[] AdjustPercentagesToGiveExactlyOneHundredTotal(int[] percentages)
        {
            var adjusted = percentages.ToArray();
            int total = adjusted.Sum();
            if (total == 0)
            {
                return adjusted;
            }

            int largestIndex = System.Array.IndexOf(adjusted, adjusted.Max());
            adjusted[largestIndex] += 100 - total;
            return adjusted;
        }
    }
}
