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
			// Only Unspecified values change: ToLocalTime reads them as UTC, so at offset +02:00,
			// 10:00 becomes 12:00 Local. Local and Utc values pass through unchanged.
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				return dateTime.ToLocalTime();
			}

			return dateTime;
		}
	}
}
