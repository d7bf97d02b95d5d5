using System;

namespace Enterprise.Common.Scheduling.NextTimeCalculators
{
    /// <summary>
    /// Starts every given number of days, counted from a first day, at the given time of day.
    /// </summary>
    public sealed class PeriodOfDaysNextTimeCalculator : INextTimeCalculator
    {
        private readonly DateTime _firstDay;
        private readonly int _periodInDays;
        private readonly TimeSpan _timeOfDay;

        public PeriodOfDaysNextTimeCalculator(DateTime firstDay, int periodInDays, TimeSpan timeOfDay)
        {
            Guard.CheckTrue(periodInDays > 0, () => new ArgumentOutOfRangeException("periodInDays"));
            _firstDay = firstDay.Date;
            _periodInDays = periodInDays;
            _timeOfDay = timeOfDay;
        }

        public DateTime GetNextTime(DateTime currentTime)
        {
            DateTime firstTime = _firstDay + _timeOfDay;
            if (firstTime > currentTime)
            {
                return firstTime;
            }

            // The periods already begun since the first start, and then one more.
            int periodsPassed = (int)((currentTime - firstTime).TotalDays / _periodInDays);
            DateTime nextTime = firstTime.AddDays((long)periodsPassed * _periodInDays);
            return nextTime > currentTime ? nextTime : nextTime.AddDays(_periodInDays);
        }
    }
}
