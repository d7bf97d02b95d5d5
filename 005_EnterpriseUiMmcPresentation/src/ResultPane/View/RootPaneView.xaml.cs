using System.Windows.Controls;
using System.Windows.Input;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.ResultPane.View
{
	/// <summary>
	/// The start page: the connected servers, the command that connects another one; a server's actions follow
	/// its selection, and a double click opens its node.
	/// </summary>
	public sealed partial class RootPaneView : UserControl
	{
		public RootPaneView()
		{
			InitializeComponent();
		}

		private void OnSelectedServerChanged(object sender, SelectionChangedEventArgs e)
		{
			((RootPaneViewModelBase)DataContext).SelectedServerChangedCommand.Execute(null);
		}

		private void OnServerDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var server = _servers.SelectedItem as ConnectedServerViewModel;
			if (server != null)
			{
				server.SelectCommand.Execute(null);
			}
		}
	}
}
