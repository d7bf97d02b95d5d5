/*
 * Shows a tooltip only when an element is narrower than the width its content wants; converting
 * back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.Converters
{
	[ValueConversion(typeof(object), typeof(Visibility))]
	public sealed class ToolTipVisibilitityConverter : IValueConverter
	{
		public object Convert([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, CultureInfo culture)
		{
			// No element yields Collapsed, so nothing is shown.
			if (value == null)
			{
				return Visibility.Collapsed;
			} 
			
			var frameworkElement = (FrameworkElement)value;
			// Measuring with unlimited space makes DesiredSize the full content width, e.g.
			// desired 180 against actual 120 gives Visible.
			frameworkElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			return (frameworkElement.ActualWidth < frameworkElement.DesiredSize.Width) ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
