using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common.Services;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.ConnectionManagement
{
    /// <summary>
    /// The console's connections to servers: each connected server has its services and its node under the
    /// console's root node.
    /// </summary>
    public sealed class ServerConnectionManager : IServerConnectionManager, IServerNodeContainer
    {
        private readonly ScopeNode _rootNode;
        private readonly IProviderFactory _providerFactory;
        private readonly Func<string, IConfigurationManager> _createConfigurationManager;
        private readonly Func<ServerConnection, ScopeNode> _createServerNode;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly IResourceProvider _resourceProvider;
        private readonly Dictionary<string, ScopeNode> _serverNodes = new Dictionary<string, ScopeNode>();

        public ServerConnectionManager(ScopeNode rootNode, IProviderFactory providerFactory, Func<string, IConfigurationManager> createConfigurationManager,
            Func<ServerConnection, ScopeNode> createServerNode, IDialogPresenter dialogPresenter, IResourceProvider resourceProvider)
        {
            _rootNode = rootNode;
            _providerFactory = providerFactory;
            _createConfigurationManager = createConfigurationManager;
            _createServerNode = createServerNode;
            _dialogPresenter = dialogPresenter;
            _resourceProvider = resourceProvider;
        }

        public IEnumerable<string> ConnectedServers
        {
            get { return _serverNodes.Keys.ToArray(); }
        }

        public event Action<string> ConnectionAdded = delegate { };

        public event Action<string> ConnectionRemoved = delegate { };

        public void AddConnection(string serverName)
        {
            var connection = new ServerConnection(serverName, _providerFactory.GetProvider(serverName), _createConfigurationManager(serverName));
            var serverNode = _createServerNode(connection);
            _serverNodes.Add(serverName, serverNode);
            _rootNode.Children.Add(serverNode);

            ConnectionAdded(serverName);
        }

        /// <summary>
        /// An empty name, or a server that is connected already, connects nothing.
        /// </summary>
        public void CreateConnection()
        {
            using (var form = new ServerNameForm(_resourceProvider))
            {
                if (_dialogPresenter.ShowDialog(form) == DialogResult.OK && form.ServerName.Length > 0 && !_serverNodes.ContainsKey(form.ServerName))
                {
                    AddConnection(form.ServerName);
                }
            }
        }

        public void RemoveConnection(string serverName)
        {
            _rootNode.Children.Remove(_serverNodes[serverName]);
            _serverNodes.Remove(serverName);

            ConnectionRemoved(serverName);
        }

        public ScopeNode GetServerNode(string serverName)
        {
            return _serverNodes[serverName];
        }
    }
}
