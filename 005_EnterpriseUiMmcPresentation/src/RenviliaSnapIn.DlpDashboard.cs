using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the DLP dashboard.
        /// </summary>
        private ScopeNode CreateDlpDashboardNode(ServerConnection connection)
        {
            return new ScopeNode { DisplayName = _resourceProvider.GetString_SnapIn_DlpDashboardNodeName() };
        }
    }
}
