/*
 * Creates subset objects through SubsetTypeManager, attaches them to an UpdaterSettingViewModel,
 * sets values through the view model's properties and commands, and checks that each value lands
 * in the matching subset. The validator reports no errors, and the user requester answers at once
 * with a fixed account, so the choose-user command finishes before the next line.
 */
using System;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Subsets.Updates;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.Controls.Updater.ViewModel;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The updater's connection settings page: the proxy, its user picked from the directory, the password and the
    /// connection timeout, edited into the subsets that the console saves.
    /// </summary>
    public sealed class UpdaterConnectionSettingsTests
    {
        [Fact]
        public void WhatTheUserSetsLandsInTheUpdaterAndProxySubsets()
        {
            // The same SubsetTypeManager is used as an IObjectCreator to build every subset the
            // view model writes to.
            IObjectCreator creator = new SubsetTypeManager();
            var proxy = creator.CreateObject<IProxySettings>();
            var login = creator.CreateObject<IProxyAuthenticationLoginSubset>();
            var password = creator.CreateObject<IProxyAuthenticationPasswordSubset>();
            var connection = creator.CreateObject<IUpdaterConnectionSettingsSubset2>();
            var viewModel = new UpdaterSettingViewModel(new NoErrors(), new PickedUser("LAB\\proxyuser"))
            {
                Settings = proxy,
                ProxyAuthenticationLogin = login,
                ProxyAuthenticationPassword = password,
                UpdaterConnectionSettings = connection
            };

            // The proxy and authentication switches are turned on before the fields they cover are
            // set.
            viewModel.UseProxyServer = true;
            viewModel.ProxyServerAddress.Value = "proxy.lab.local";
            viewModel.ProxyServerPort.Value = 3128;
            viewModel.UseProxyServerAuthentication = true;
            // The requester calls back at once with the account name, so the login is set by the
            // time Execute returns.
            viewModel.ShowChooseUserDialog.Execute(null);
            // The password reaches the view model as the command parameter.
            viewModel.ProxyServerUserPasswordChanged.Execute("secret");
            viewModel.ConnectionTimeout.Value = 45;

            // The switch and the timeout go to the connection subset; the address, port and
            // authentication flag go to the proxy subset; the login and the password each have a
            // subset of their own.
            Assert.True(connection.UseProxy);
            Assert.Equal(45, connection.ConnectionTimeout);
            Assert.Equal("proxy.lab.local", proxy.ProxyAddress);
            Assert.Equal(3128, proxy.ProxyPort);
            Assert.True(proxy.UseProxyAuthentification);
            Assert.Equal("LAB\\proxyuser", login.Value);
            Assert.Equal("LAB\\proxyuser", viewModel.ProxyServerUserName);
            Assert.Equal("secret", password.Value);
        }

        private sealed class NoErrors : ISubsetValidator
        {
            /// <summary>
            /// Empty results, so no subset ever fails validation.
            /// </summary>
            public ValidationResults Validate(object subset) => new ValidationResults();
        }

        private sealed class PickedUser : IUserNameRequester
        {
            private readonly string _name;

            public PickedUser(string name)
            {
                _name = name;
            }

            /// <summary>
            /// Calls back synchronously with the fixed name instead of showing a dialog.
            /// </summary>
            public void RequestUserName(Action<string> nameSelected) => nameSelected(_name);
        }
    }
}
