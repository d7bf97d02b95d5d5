using System.Windows;
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.View
{
	/// <summary>
	/// Interaction logic for DlpIncidentsPane.xaml
	/// </summary>
	public partial class DlpIncidentsPane : UserControl
	{
		public DlpIncidentsPane()
		{
			this.InitializeComponent();
		}
	}
}
