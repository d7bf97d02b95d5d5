/*
 * Code-behind for the collector window; it only loads the layout defined in XAML.
 */
using System.Windows;

namespace Enterprise.InfoCollector.GUI
{
  public sealed partial class InfoCollectorView
  {
    public InfoCollectorView()
    {
      this.InitializeComponent();
    }
  }
}
