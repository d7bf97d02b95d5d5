/*
 * Reads a dependency property's value already cast to the type the caller names.
 */
using System.Windows;

namespace Enterprise.Ui.Mmc.Common
{
    /// <summary>
    /// Typed access to dependency properties.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        public static T GetValue<T>(this DependencyObject dependencyObject, DependencyProperty property)
        {
            // A value that is not of type T makes the cast throw.
            return (T)dependencyObject.GetValue(property);
        }
    }
}
