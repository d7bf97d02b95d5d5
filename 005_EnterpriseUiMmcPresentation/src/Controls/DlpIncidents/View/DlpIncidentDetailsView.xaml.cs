using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.View
{
	/// <summary>
	/// The details of a DLP incident in their dialog: the incident, its history and detection contexts, and the
	/// comment to add.
	/// </summary>
	public partial class DlpIncidentDetailsView : UserControl
	{
		public DlpIncidentDetailsView()
		{
			this.InitializeComponent();
		}
	}
}
