using System;
using System.Windows.Data;

using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.Converters
{
	public class DatePickerLosesDateTimeKindWorkaround : IValueConverter
	{
		public object Convert([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is DateTime)
			{
				return TreatUnspecifiedKindAsLocal((DateTime)value);
			}
			return value;
		}

		public object ConvertBack([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is DateTime)
			{
				return TreatUnspecifiedKindAsLocal((DateTime)value);
			}
			return value;
		}

		private static DateTime TreatUnspecifiedKindAsLocal(DateTime dateTime)
		{
			// Only Unspecified values change: they are marked Local with the same clock time, so
			// 10:00 stays 10:00. Local and Utc values pass through unchanged.
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				return DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
			}

			return dateTime;
		}
	}
}
