using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Microsoft.ManagementConsole;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The node of a server's screen of the licence keys.
        /// </summary>
        private ScopeNode CreateLicensingNode(ServerConnection connection)
        {
            return new ScopeNode { DisplayName = _resourceProvider.GetString_SnapIn_LicensingNodeName() };
        }
    }
}
