using System.Windows.Input;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation.Commands;

namespace Enterprise.Ui.Mmc.Presentation.UtilityCommands
{
    /// <summary>
    /// Creates the commands that disconnect the console from a server.
    /// </summary>
    public static class RemoveServerCommandFactory
    {
        public static ICommand CreateRemoveServerCommand(IServerConnectionManager serverConnectionManager, string serverName)
        {
            return new CommandSkeleton(() => serverConnectionManager.RemoveConnection(serverName));
        }
    }
}
