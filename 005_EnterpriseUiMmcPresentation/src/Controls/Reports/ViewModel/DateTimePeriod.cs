/*
 * An immutable date range that sorts first by its start and then by its end, and prints both ends
 * as short dates. The generic and non-generic CompareTo share one ordering, so both list sorting
 * and sorting through the non-generic interface agree.
 */
using System;
using System.Globalization;
using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel
{
    public sealed class DateTimePeriod : IComparable<DateTimePeriod>, IComparable
    {
        private readonly DateTime _begining;
        private readonly DateTime _ending;

        public DateTimePeriod(DateTime begining, DateTime ending)
        {
            _begining = begining;
            _ending = ending;
        }

        #region IComparable<DateTimePeriod> Members

        public int CompareTo(DateTimePeriod other)
        {
            TimeSpan beginingDelta = _begining - other._begining;
            // A tie on the start falls through to the end. For example, with equal starts and ends
            // two days apart, the delta is +2 days and the result is 1.
            if (beginingDelta.TotalMilliseconds == 0)
            {
                beginingDelta = _ending - other._ending;
            }

            return beginingDelta.TotalMilliseconds > 0 ? 1 : beginingDelta.TotalMilliseconds < 0 ? -1 : 0;
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Null or any other type fails the check passed to Guard.CheckTrue before the cast.
            Guard.CheckTrue(obj is DateTimePeriod, "obj");
            return CompareTo((DateTimePeriod)obj);
        }

        #endregion

        public override string ToString()
        {
            return ToString(CultureInfo.CurrentCulture);
        }

        public string ToString(IFormatProvider formatProvider)
        {
            // The "d" format is the provider's short date pattern, so the time of day is left out.
            return String.Format(formatProvider, "{0:d} - {1:d}", _begining, _ending);
        }
    }
}
