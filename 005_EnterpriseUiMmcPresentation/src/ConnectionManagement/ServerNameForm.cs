/*
 * A fixed-size modal dialog with a text box, a label and OK and Cancel buttons whose DialogResult
 * values close it. The caller reads ServerName after ShowDialog returns OK.
 */
using System.Windows.Forms;
using Enterprise.Common.Localizing;

namespace Enterprise.Ui.Mmc.ConnectionManagement
{
    /// <summary>
    /// Asks the name of the server to connect to; this machine's name is suggested.
    /// </summary>
    public sealed class ServerNameForm : Form
    {
        private readonly TextBox _serverName = new TextBox { Text = "localhost", Dock = DockStyle.Top };

        public ServerNameForm(IResourceProvider resourceProvider)
        {
            Text = resourceProvider.GetString_RootPane_ConnectToServer();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(320, 90);

            var ok = new Button { Text = resourceProvider.GetString_Common_Ok(), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = resourceProvider.GetString_Common_Cancel(), DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            // WinForms docks the controls added last first. As a result the label sits above the
            // text box, and OK sits above Cancel.
            Controls.Add(_serverName);
            Controls.Add(new Label { Text = resourceProvider.GetString_RootPane_ServerName(), Dock = DockStyle.Top });
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string ServerName
        {
            // Trimmed, so a name made only of spaces becomes empty, and CreateConnection rejects
            // empty names.
            get { return _serverName.Text.Trim(); }
        }
    }
}
