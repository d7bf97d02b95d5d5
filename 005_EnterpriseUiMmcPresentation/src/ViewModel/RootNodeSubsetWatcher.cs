/*
 * Keeps a root pane subset's server list and the server connection manager in step. Setting the
 * subset connects each listed server that is not already connected, but only for users holding any
 * of the four administrative roles. After that, connection added and removed events add or remove
 * the server name in the subset. ServerConnectionManager must be assigned before RootPaneSubset,
 * because the subset setter reads it.
 */
using System.Linq;
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Subsets;
using Enterprise.Ui.Mmc.ConnectionManagement;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    public sealed class RootNodeSubsetWatcher
    {
        private bool _loading;
        private IServerConnectionManager _serverConnectionManager;

        private IRootPaneSubset _paneSubset;
        private readonly bool _isAdministratorOfSomeKind;

        public RootNodeSubsetWatcher(IProductUserRoles userRolesProvider)
        {
            _isAdministratorOfSomeKind = userRolesProvider.IsAvSecurityOfficer ||
                                         userRolesProvider.IsAvOperator ||
                                         userRolesProvider.IsProductAdministrator ||
                                         userRolesProvider.IsSecurityOfficer;
        }

        public IRootPaneSubset RootPaneSubset
        {
            get { return _paneSubset; }
            set
            {
                // While _loading is set, the connection handlers ignore events, so connections
                // opened from the subset are not added back into the same subset.
                _loading = true;
                _paneSubset = value;

                if (_isAdministratorOfSomeKind)
                {
                    // The != comparison on strings is ordinal, so server names that differ only in
                    // case count as different servers and get their own connection.
                    foreach (string server in RootPaneSubset.Servers.Where(server => ServerConnectionManager.ConnectedServers.All(
                        connectedServer => connectedServer != server)))
                        _serverConnectionManager.AddConnection(server);
                }

                _loading = false;
            }
        }

        public IServerConnectionManager ServerConnectionManager
        {
            private get { return _serverConnectionManager; }
            set
            {
                _serverConnectionManager = value;
                ServerConnectionManager.ConnectionAdded += OnConnectionAdded;
                ServerConnectionManager.ConnectionRemoved += OnConnectionRemoved;
            }
        }

        private void OnConnectionAdded(string serverName)
        {
            if (_loading)
                return;

            _paneSubset.Servers.Add(serverName);
        }

        private void OnConnectionRemoved(string serverName)
        {
            if (_loading)
                return;

            _paneSubset.Servers.Remove(serverName);
        }
    }
}
