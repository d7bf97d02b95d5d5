/*
 * Backs an MMC root pane that lists connected servers and drives the console's actions pane. A
 * server connection manager supplies the initial list, and its connection added and removed events
 * keep Servers and the visibility flag in step. Each server entry gets a remove command and a
 * selection handler that selects its node in the console. Selecting a server switches the actions
 * pane to the remove-server action and fills in the selection data; clearing the selection shows
 * an empty pane. MmcControlHost, ServerNodeContainer and RemoveServerAction need to be set before
 * servers are selected or the selection command runs.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation.Commands;
using Enterprise.Ui.Mmc.Presentation.MmcActions;
using Enterprise.Ui.Mmc.Presentation.UtilityCommands;
using Microsoft.ManagementConsole;
using WritableSharedData=Microsoft.ManagementConsole.WritableSharedData;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
	public abstract class RootPaneViewModelBase : ViewModelBase
	{
		private ConnectedServerViewModel _currentServer ;
		private string _versionInfo ;
		private IServerNodeContainer _serverNodeContainer ;
		private readonly ObservableCollection<ConnectedServerViewModel> _servers ;
		private ICommand _addServerCommand ;

		private IMmcControlHost _mmcControlHost;

		private readonly ObservableCollection<MmcActionsPaneItem> _noSelectionPane = new ObservableCollection<MmcActionsPaneItem>();
		private readonly MmcActionsPane _selectedObjectActionPaneBinder = new MmcActionsPane();
		private readonly ObservableCollection<MmcActionsPaneItem> _serverSelectedPane = new ObservableCollection<MmcActionsPaneItem>();
		private MmcAction _removeServerAction;
		private ICommand _selectedServerChangedCommand;

        private IServerConnectionManager _serverConnectionManager;
        private readonly IResourceProvider _resourceProvider;

	    protected RootPaneViewModelBase(IResourceProvider resourceProvider, IProductUserRoles productUserRoles)
	    {
            _resourceProvider = resourceProvider;
            ProductUserRoles = productUserRoles;
	        _servers = new ObservableCollection<ConnectedServerViewModel>();
	        // The command binds to the parameterless AddServer, which only asks the manager to
	        // create a connection. The view model itself is added later by the string overload,
	        // when ConnectionAdded fires.
	        AddServerCommand = new CommandSkeleton(AddServer);

	    }

		public ConnectedServerViewModel CurrentServer
		{
			private get { return _currentServer; }
			set
			{
				_currentServer = value;
			}
		}

		public string VersionInfo
		{
			get
			{
			    return _versionInfo;
			}
			set
			{
				_versionInfo = value;
			}
		}

        public abstract bool IsConnectionBlockVisible { get; }

		public bool IsPermissionsErrorVisible
		{
			get {
                // True when the user holds none of the four roles that RootNodeSubsetWatcher also
                // treats as administrative.
                return !ProductUserRoles.IsProductAdministrator && !ProductUserRoles.IsSecurityOfficer && !ProductUserRoles.IsAvOperator && !ProductUserRoles.IsAvSecurityOfficer;
            }
		}

        public IServerConnectionManager ServerConnectionManager
		{
			set
			{
				// Handlers come off the old manager before the swap, so a replaced manager no
				// longer updates this list. The list is then rebuilt from the new manager's
				// current connections before events are attached again.
				DetachServerConnectionManagerEvents();
                _serverConnectionManager = value;

				Servers.Clear();
				Servers.AddRange(_serverConnectionManager.ConnectedServers.Select(CreateServerViewModel));
				
			    this.InvokePropertyChanged(() => IsConnectedServersBlockVisible);

				AttachServerConnectionManagerEvents();
			}
		}

		public IServerNodeContainer ServerNodeContainer
		{
			private get { return _serverNodeContainer; }
			set {
				_serverNodeContainer = value;
			}
		}

		public IMmcControlHost MmcControlHost
		{
			set
			{
				_mmcControlHost = value;
				_selectedObjectActionPaneBinder.View = _mmcControlHost.SelectionData.ActionsPaneItems;
			}
		}

		public ObservableCollection<ConnectedServerViewModel> Servers {
			get { return _servers; }
		}

		public MmcAction RemoveServerAction
		{
			private get { return _removeServerAction; }
			set
			{
				_removeServerAction = value;
				// Each assignment adds another item to the server-selected pane, and earlier
				// actions stay in it.
				_serverSelectedPane.Add(RemoveServerAction);
			}
		}

		protected IProductUserRoles ProductUserRoles { get; private set; }

		public ICommand AddServerCommand
		{
			get { return _addServerCommand; }
			private set { _addServerCommand = value; }
		}

		public ICommand SelectedServerChangedCommand
		{
			// The command is created on first read and then reused for every later read.
			get { return _selectedServerChangedCommand ?? (_selectedServerChangedCommand = new CommandSkeleton(SelectedServersChanged)); }
		}

		public bool IsConnectedServersBlockVisible {
			get {
				return Servers.Any();
			}
		}

		public void ReattachServerConnectionManagerEvents() {
			DetachServerConnectionManagerEvents();
			AttachServerConnectionManagerEvents();
		}

		public void DetachServerConnectionManagerEvents()
		{
			if (_serverConnectionManager == null) return;

			_serverConnectionManager.ConnectionAdded -= AddServer;
			_serverConnectionManager.ConnectionRemoved -= RemoveServer;
		}

		private void AttachServerConnectionManagerEvents()
		{
			if (_serverConnectionManager == null) return;

			_serverConnectionManager.ConnectionAdded += AddServer;
			_serverConnectionManager.ConnectionRemoved += RemoveServer;
		}

		private void AddServer(string serverName)
		{
			Servers.Add(CreateServerViewModel(serverName));

			this.InvokePropertyChanged(()=>IsConnectedServersBlockVisible);
		}

		private void RemoveServer(string serverName)
		{
			// First throws InvalidOperationException if no entry has this name. When names repeat,
			// only the first match is removed.
			ConnectedServerViewModel serverViewModel = Servers.First(viewModel => viewModel.ServerName == serverName);
			Servers.Remove(serverViewModel);

			this.InvokePropertyChanged(()=>IsConnectedServersBlockVisible);
		}

		private ConnectedServerViewModel CreateServerViewModel(string serverName)
		{
			var removeCommand = RemoveServerCommandFactory.CreateRemoveServerCommand(_serverConnectionManager, serverName);
            var result = new ConnectedServerViewModel(serverName, removeCommand, _resourceProvider);
			// The node is looked up when Selected fires, not when the entry is created, so
			// ServerNodeContainer and the control host are read at that moment.
			result.Selected += () => _mmcControlHost.SelectNode(ServerNodeContainer.GetServerNode(serverName));

			return result;
		}

		private void AddServer()
		{
			_serverConnectionManager.CreateConnection();
		}

		private void SelectedServersChanged()
		{
			if (CurrentServer == null)
			{
				_selectedObjectActionPaneBinder.ViewModel = _noSelectionPane;
				_mmcControlHost.SelectionData.Clear();

				return;
			}

			// The single RemoveServerAction is shared by all servers, so its command is repointed
			// to the current server's RemoveSelf on every selection change before the pane is
			// shown.
			RemoveServerAction.Command = CurrentServer.RemoveSelf;
			_selectedObjectActionPaneBinder.ViewModel = _serverSelectedPane;

			_mmcControlHost.SelectionData.DisplayName = CurrentServer.ContextActionsGroupDisplayName;
			// The description is the localized server text followed by the action's Tag, which is
			// also passed to Update.
			_mmcControlHost.SelectionData.Description = _resourceProvider.GetString_RootPane_ServerOnHostDetailed(CurrentServer.ToString()) + " "+
			                                            RemoveServerAction.Tag;
			_mmcControlHost.SelectionData.Update(RemoveServerAction.Tag, SelectionMode.Single, new System.Guid[] { },
			                                     null);
		}
	}
}
