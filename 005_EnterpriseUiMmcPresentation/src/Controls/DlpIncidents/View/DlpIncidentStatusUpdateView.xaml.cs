/*
 * Loads the status-update view's markup and has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.View
{
	/// <summary>
	/// Interaction logic for DlpIncidentStatusUpdateView.xaml
	/// </summary>
	public partial class DlpIncidentStatusUpdateView : UserControl
	{
		public DlpIncidentStatusUpdateView()
		{
			this.InitializeComponent();
		}
	}
}
