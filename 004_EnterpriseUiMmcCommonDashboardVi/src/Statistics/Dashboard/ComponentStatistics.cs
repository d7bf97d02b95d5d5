using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Statistics.Dashboard
{
    /// <summary>
    /// A component's counts of one period, one per value of <typeparamref name="TEnum"/> (e.g. per verdict), and
    /// their total.
    /// </summary>
    public sealed class ComponentStatistics<TEnum>
        where TEnum : struct
    {
        private readonly IDictionary<TEnum, ulong> _counts;

        public ComponentStatistics(IDictionary<TEnum, ulong> counts)
        {
            _counts = new Dictionary<TEnum, ulong>(counts);
        }

        /// <summary>
        /// The count of the value; 0 for a value that was not counted.
        /// </summary>
        public ulong this[TEnum key]
        {
            get
            {
                ulong count;
                return _counts.TryGetValue(key, out count) ? count : 0;
            }
        }

        public ulong Total
        {
            get { return _counts.Values.Aggregate(0UL, (total, count) => total + count); }
        }
    }
}
