using System;

namespace Enterprise.Common.Scheduling.NextTimeCalculators
{
    /// <summary>
    /// Starts once a month on the given day at the given time of day; in a month that has fewer days, on its last day.
    /// </summary>
    public sealed class MonthlyNextTimeCalculator : INextTimeCalculator
    {
        private readonly int _dayOfMonth;
        private readonly TimeSpan _timeOfDay;

        public MonthlyNextTimeCalculator(int dayOfMonth, TimeSpan timeOfDay)
        {
            Guard.CheckTrue(dayOfMonth >= 1 && dayOfMonth <= 31, () => new ArgumentOutOfRangeException("dayOfMonth"));
            _dayOfMonth = dayOfMonth;
            _timeOfDay = timeOfDay;
        }

        public DateTime GetNextTime(DateTime currentTime)
        {
            DateTime thisMonthTime = GetTimeInMonth(currentTime.Year, currentTime.Month);
            if (thisMonthTime > currentTime)
            {
                return thisMonthTime;
            }

            DateTime nextMonth = new DateTime(currentTime.Year, currentTime.Month, 1).AddMonths(1);
            return GetTimeInMonth(nextMonth.Year, nextMonth.Month);
        }

        private DateTime GetTimeInMonth(int year, int month)
        {
            return new DateTime(year, month, Math.Min(_dayOfMonth, DateTime.DaysInMonth(year, month))) + _timeOfDay;
        }
    }
}
