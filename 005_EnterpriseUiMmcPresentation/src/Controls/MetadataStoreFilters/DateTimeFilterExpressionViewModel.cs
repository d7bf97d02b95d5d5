/*
 * Keeps local calendar days in Value, From and To. It turns them into UTC bounds only when
 * CreateFilteringExpression is called, using the provider's offset at that moment. Range combines
 * a start-of-From bound with an end-of-To bound, while Before and After use Value alone.
 * SaveSettings and LoadSettings round-trip the operation name and the days as "o" strings. Every
 * setter raises PropertyChanged so bound controls refresh.
 */
using System;
using System.Globalization;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// A criterion on a UTC time field, by local days: from one day to another, up to a day or from a day, the
    /// days given included whole. The days start as today.
    /// </summary>
    public class DateTimeFilterExpressionViewModel : FilterExpressionViewModelBase
    {
        private readonly ICurrentTimeProvider _currentTimeProvider;
        /// <summary>
        /// Not set in the constructor, so it starts at the enum's default value until it is set or
        /// loaded.
        /// </summary>
        private DateTimeFilterOperations _operations;
        private DateTime _value;
        private DateTime _from;
        private DateTime _to;

        public DateTimeFilterExpressionViewModel(ICurrentTimeProvider currentTimeProvider)
        {
            _currentTimeProvider = currentTimeProvider;
            // Today is the local date: the current UTC time shifted by the offset, with the time
            // part dropped. For example, 23:30 UTC with a +02:00 offset is 01:30 local, so today
            // is the next UTC day.
            var today = (currentTimeProvider.GetCurrentUtcTime() + currentTimeProvider.GetUtcOffset()).Date;
            _value = today;
            _from = today;
            _to = today;
        }

        public DateTimeFilterOperations Operations
        {
            get { return _operations; }
            set
            {
                _operations = value;
                InvokePropertyChanged(() => Operations);
            }
        }

        public DateTime Value
        {
            get { return _value; }
            set
            {
                _value = value;
                InvokePropertyChanged(() => Value);
            }
        }

        public DateTime From
        {
            get { return _from; }
            set
            {
                _from = value;
                InvokePropertyChanged(() => From);
            }
        }

        public DateTime To
        {
            get { return _to; }
            set
            {
                _to = value;
                InvokePropertyChanged(() => To);
            }
        }

        public override MetadataFilteringExpression CreateFilteringExpression()
        {
            switch (Operations)
            {
                case DateTimeFilterOperations.Range:
                    return new AndAggregatedExpression(FromStartOf(From), UpToEndOf(To));
                case DateTimeFilterOperations.Before:
                    return UpToEndOf(Value);
                case DateTimeFilterOperations.After:
                    return FromStartOf(Value);
                default:
                    // Any other value, such as one cast from an integer, throws
                    // InvalidEnumValueException.
                    throw new InvalidEnumValueException(Operations);
            }
        }

        public override void SaveSettings(IFilterItemSettings settings)
        {
            settings.FieldName = FieldName;
            settings.FilterOperation = Operations.ToString();
            // Range stores From in FilterValue, and the other operations store Value. To is always
            // written as the second value, even when unused, so that a load can restore it.
            settings.FilterValue = (Operations == DateTimeFilterOperations.Range ? From : Value).ToString("o", CultureInfo.InvariantCulture);
            settings.FilterSecondValue = To.ToString("o", CultureInfo.InvariantCulture);
        }

        public override void LoadSettings(IFilterItemSettings settings)
        {
            // Enum.Parse throws ArgumentException on an unknown name before any property is
            // changed.
            Operations = (DateTimeFilterOperations)Enum.Parse(typeof(DateTimeFilterOperations), settings.FilterOperation);
            // RoundtripKind keeps the DateTimeKind that the "o" format wrote.
            var value = DateTime.Parse(settings.FilterValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            // Only one of From and Value was saved, so the parsed day goes to both.
            From = value;
            Value = value;
            To = DateTime.Parse(settings.FilterSecondValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        private BinaryPredicate FromStartOf(DateTime localDay)
        {
            // The lower bound is the local midnight that starts the day, converted to UTC.
            return new BinaryPredicate(FieldName, BinaryPredicateTypes.GreaterOrEquals, ToUtc(localDay.Date));
        }

        private BinaryPredicate UpToEndOf(DateTime localDay)
        {
            // The upper bound is the next local midnight minus one tick, in UTC, so LessOrEquals
            // covers the whole day. With +02:00, the next midnight is 22:00 UTC of the same day,
            // which gives 21:59:59.9999999 UTC.
            return new BinaryPredicate(FieldName, BinaryPredicateTypes.LessOrEquals, ToUtc(localDay.Date.AddDays(1)).AddTicks(-1));
        }

        private DateTime ToUtc(DateTime localTime)
        {
            // Uses the provider's current offset for whatever day is converted and marks the
            // result as Utc. For example, local 00:00 with +02:00 becomes 22:00 UTC on the
            // previous day.
            return DateTime.SpecifyKind(localTime - _currentTimeProvider.GetUtcOffset(), DateTimeKind.Utc);
        }
    }
}
