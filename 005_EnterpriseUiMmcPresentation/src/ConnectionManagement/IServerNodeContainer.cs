using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.ConnectionManagement
{
    /// <summary>
    /// The console tree's nodes of the connected servers.
    /// </summary>
    public interface IServerNodeContainer
    {
        ScopeNode GetServerNode(string serverName);
    }
}
