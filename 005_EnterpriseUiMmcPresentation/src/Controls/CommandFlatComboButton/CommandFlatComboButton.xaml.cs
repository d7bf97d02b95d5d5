/*
 * Code-behind for the combo button; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.CommandFlatComboButton
{
	public partial class CommandFlatComboButton: UserControl
	{
		public CommandFlatComboButton()
		{
			InitializeComponent();
		}
	}
}
