/*
 * Turns a sequence into a Visibility for WPF bindings: Visible when it yields at least one
 * element, Collapsed when it is null or empty, and ConvertBack is not supported.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Enterprise.Common;

namespace Enterprise.Ui.Mmc.Presentation.Converters
{
    public sealed class EnumerableToVisibilityConverter : IValueConverter
    {
        public object Convert([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, CultureInfo cultureInfo)
        {
            // When the target type could hold the sequence itself, such as object or IEnumerable,
            // UnsetValue is returned instead of a Visibility.
            if (targetType.IsAssignableFrom(typeof(IEnumerable)))
            {
                return DependencyProperty.UnsetValue;
            }

            if (value == null)
            {
                return Visibility.Collapsed;
            }

            // Only the first MoveNext is called, so a long sequence is never walked in full.
            return ((IEnumerable)value).GetEnumerator().MoveNext() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack([NullIsOk] object value, Type targetType, [NullIsOk] object parameter, CultureInfo cultureInfo)
        {
            throw new NotSupportedException();
        }
    }
}
