/*
 * User control whose markup is loaded by InitializeComponent. It exposes a ListDescription
 * dependency property that holds any DependencyObject, so XAML can bind or set it.
 */
using Enterprise.Ui.Mmc.Presentation.Controls.AdUserPicker;
using System.Windows;
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls
{
    /// <summary>
    /// Логика взаимодействия для DlpAdUserPicker.xaml
    /// </summary>
    public partial class DlpAdUserPicker : UserControl
    {
        /// <summary>
        /// No metadata is given, so the value is null until something sets it.
        /// </summary>
        public static readonly DependencyProperty ListDescriptionProperty =
          DependencyProperty.Register("ListDescription", typeof(DependencyObject), typeof(DlpAdUserPicker));
        public DependencyObject ListDescription { get => (DependencyObject)GetValue(ListDescriptionProperty); set => SetValue(ListDescriptionProperty, value); }

        public DlpAdUserPicker()
        {
            InitializeComponent();
        }
    }
}
