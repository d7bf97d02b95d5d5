/*
 * Code-behind for the Banner user control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.ResultPane.View
{
	public sealed partial class Banner : UserControl
	{
		public Banner()
		{
			InitializeComponent();
		}
	}
}
