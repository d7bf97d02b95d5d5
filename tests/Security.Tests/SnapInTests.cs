using System;
using System.IO;
using System.Linq;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The console's start as MMC makes it: the snap-in's root node holds the start page, a server connected from it
    /// gets its node with a node for each screen, and the user's saved server list follows the connections.
    /// </summary>
    public sealed class SnapInTests : IDisposable
    {
        private readonly ConsoleSnapIn _console = new ConsoleSnapIn();
        private readonly RenviliaSnapIn _snapIn;

        public SnapInTests()
        {
            _snapIn = _console.SnapIn;
        }

        public void Dispose()
        {
            _console.Dispose();
        }

        [Fact]
        public void ConnectedServerGetsANodeForEachScreen()
        {
            _snapIn.ServerConnectionManager.AddConnection("localhost");

            var rootPane = Assert.IsType<RootPaneViewModel>(_snapIn.RootNode.Tag);
            Assert.Equal(new[] { "localhost" }, rootPane.Servers.Select(server => server.ServerName));
            ScopeNode serverNode = Assert.Single(_snapIn.RootNode.Children);
            Assert.Equal("localhost", Assert.IsType<ServerConnection>(serverNode.Tag).ServerName);
            Assert.Equal(new[] { "DLP dashboard", "Categories and policies", "Incidents", "Reports", "Licence keys" },
                serverNode.Children.Select(node => node.DisplayName));
            Assert.Contains("<Item>localhost</Item>", ReadSavedServerList());
        }

        [Fact]
        public void DisconnectedServerLeavesTheTreeAndTheSavedList()
        {
            _snapIn.ServerConnectionManager.AddConnection("localhost");
            _snapIn.ServerConnectionManager.AddConnection("exchange");

            _snapIn.ServerConnectionManager.RemoveConnection("localhost");

            Assert.Equal(new[] { "Server exchange" }, _snapIn.RootNode.Children.Select(node => node.DisplayName));
            Assert.Equal(new[] { "exchange" }, ((RootPaneViewModel)_snapIn.RootNode.Tag).Servers.Select(server => server.ServerName));
            Assert.DoesNotContain("localhost", ReadSavedServerList());
        }

        private string ReadSavedServerList()
        {
            return File.ReadAllText(Path.Combine(_console.UserSettingsFolder, "Daldario Lab", "RENVILIA Console", "IRootPaneSubset.config"));
        }
    }
}
