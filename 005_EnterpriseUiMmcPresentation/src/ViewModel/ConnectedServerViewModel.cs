using System;
using System.Windows.Input;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.Commands;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// A server of the start page's list of connected servers: its name, the command that disconnects it,
    /// and the command that selects its node in the console tree.
    /// </summary>
    public sealed class ConnectedServerViewModel : ViewModelBase
    {
        private readonly IResourceProvider _resourceProvider;
        private Action _selected = Actions.DoNothing;

        public ConnectedServerViewModel(string serverName, ICommand removeSelf, IResourceProvider resourceProvider)
        {
            ServerName = serverName;
            RemoveSelf = removeSelf;
            _resourceProvider = resourceProvider;
            SelectCommand = new CommandSkeleton(() => _selected());
        }

        public string ServerName { get; private set; }

        public ICommand RemoveSelf { get; private set; }

        public ICommand SelectCommand { get; private set; }

        /// <summary>
        /// The name of the group of the server's actions in the console's actions pane.
        /// </summary>
        public string ContextActionsGroupDisplayName
        {
            get { return _resourceProvider.GetString_RootPane_ServerOnHost(ServerName); }
        }

        /// <summary>
        /// Raised when the user selects the server, to open its node.
        /// </summary>
        public event Action Selected
        {
            add { _selected += value; }
            remove { _selected -= value; }
        }

        public override string ToString()
        {
            return ServerName;
        }
    }
}
