using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Scheduling.NextTimeCalculators
{
    /// <summary>
    /// Starts on the given days of the week at the given time of day.
    /// </summary>
    public sealed class WeeklyNextTimeCalculator : INextTimeCalculator
    {
        private readonly DayOfWeek[] _daysOfWeek;
        private readonly TimeSpan _timeOfDay;

        public WeeklyNextTimeCalculator(IEnumerable<DayOfWeek> daysOfWeek, TimeSpan timeOfDay)
        {
            _daysOfWeek = daysOfWeek.ToArray();
            Guard.CheckTrue(_daysOfWeek.Length > 0, () => new ArgumentException("No day of the week is given.", "daysOfWeek"));
            _timeOfDay = timeOfDay;
        }

        public DateTime GetNextTime(DateTime currentTime)
        {
            // Today counts while its start is still ahead; a week and a day cover every case.
            return Enumerable.Range(0, 8)
                .Select(days => currentTime.Date.AddDays(days) + _timeOfDay)
                .First(time => time > currentTime && _daysOfWeek.Contains(time.DayOfWeek));
        }
    }
}
