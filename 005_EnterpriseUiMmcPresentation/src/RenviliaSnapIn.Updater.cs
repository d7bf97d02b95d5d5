/*
 * Adds the server node's updater settings action. Each trigger loads four subsets through the
 * connection's configuration manager into one view model, and the dialog edits that view model.
 * Saving writes the subsets back in a fixed order. The load and save closures share the captured
 * loaded password, which each load resets. The dialog presenter itself is made only on the first
 * trigger.
 */
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Subsets.Updates;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation.Controls.Updater.View;
using Enterprise.Ui.Mmc.Presentation.Controls.Updater.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Action = Microsoft.ManagementConsole.Action;

namespace Enterprise.Ui.Mmc.Presentation
{
    public sealed partial class RenviliaSnapIn
    {
        /// <summary>
        /// The server node's action that shows the updater's connection and proxy settings in their settings dialog:
        /// the server's subsets are loaded into the dialog and saved after it. The password is saved only when the
        /// user changed it.
        /// </summary>
        private Action CreateUpdaterSettingsAction(ServerConnection connection)
        {
            IConfigurationManager configuration = connection.ConfigurationManager;
            // The deferred presenter creates the real settings presenter, with the updater view
            // factory, only when a dialog is first shown.
            var dialogPresenter = new DeferredSettingsDialogPresenter(() => CreateSettingsDialogPresenter(new UpdaterConnectionSettingsViewFactory()));
            var action = new Action(_resourceProvider.GetString_SnapIn_UpdaterSettings(), _resourceProvider.GetString_SnapIn_UpdaterSettingsDescription(), -1, "UpdaterSettings");
            // This is shared by the load and save closures below. Each load overwrites it, so a
            // save always compares against the value read by the latest load.
            string loadedPassword = null;
            action.Triggered += delegate
            {
                // The loaded view model also serves as the edited one, through the identity
                // conversion. Validation here always passes, and change processing does nothing.
                dialogPresenter.EditPersistedData(
                    _resourceProvider.GetString_SnapIn_UpdaterSettings(),
                    () =>
                    {
                        var settings = new UpdaterSettingViewModel(new SubsetValidator(), _userNameRequester)
                        {
                            Settings = configuration.Load<IProxySettings>(),
                            ProxyAuthenticationLogin = configuration.Load<IProxyAuthenticationLoginSubset>(),
                            ProxyAuthenticationPassword = configuration.Load<IProxyAuthenticationPasswordSubset>(),
                            UpdaterConnectionSettings = configuration.Load<IUpdaterConnectionSettingsSubset2>()
                        };
                        // Recording the value as loaded lets the save step tell a password the
                        // user typed from the one it was given.
                        loadedPassword = settings.ProxyAuthenticationPassword.Value;
                        return settings;
                    },
                    settings =>
                    {
                        configuration.Save(settings.Settings);
                        configuration.Save(settings.ProxyAuthenticationLogin);
                        // The string comparison is by value. For example, if the loaded password
                        // is null and the field is still null, nothing is written.
                        if (settings.ProxyAuthenticationPassword.Value != loadedPassword)
                        {
                            configuration.Save(settings.ProxyAuthenticationPassword);
                        }

                        // The order is proxy settings, then login, then the password if it
                        // changed, then the updater connection settings.
                        configuration.Save(settings.UpdaterConnectionSettings);
                    },
                    settings => settings,
                    settings => ValidationResult.Valid,
                    () => () => { });
            };
            return action;
        }
    }
}
