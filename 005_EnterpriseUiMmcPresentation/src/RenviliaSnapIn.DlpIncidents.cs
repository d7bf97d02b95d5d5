using System;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the DLP incidents, with their backup and restore.
        /// </summary>
        private ScopeNode CreateDlpIncidentsNode(ServerConnection connection, Lazy<DlpSettingsContainer> dlpSettingsContainer)
        {
            return new ScopeNode { DisplayName = _resourceProvider.GetString_SnapIn_DlpIncidentsNodeName() };
        }
    }
}
