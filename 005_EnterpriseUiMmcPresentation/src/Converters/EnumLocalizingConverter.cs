/*
 * Turns an enum value into display text by building a localizer for the value's runtime type from
 * a UI resource provider; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Enterprise.Common;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.Presentation.Converters
{
	public sealed class EnumLocalizingConverter : IValueConverter
	{
		public object Convert([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, CultureInfo culture)
		{
			// A new localizer and resource provider are created on every conversion, keyed by the
			// value's runtime type rather than targetType.
			var enumValueLocalizer = UntypedDictionaryBasedEnumValueLocalizer.Create(value.GetType(), ResourceProviderForUiFactory.Create());
			return enumValueLocalizer.GetLocalizedString(value);
		}

		public object ConvertBack([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
