/*
 * Checks two ways settings reach the cloud reputation client. A proxy updater, subscribed to
 * subset update events, builds a fresh ProxySettings from four stored subsets and hands it to the
 * client, but only for subset types it watches. A path provider writes the private cloud's three
 * files into its temporary folder, and only in private mode.
 */
using System.Collections.Generic;
using System.IO;
using Common.Cytazo;
using Configuration.SecurityForExchange.Cytazo;
using Enterprise.AI.Interfaces;
using Enterprise.Common.Utilities;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Cytazo;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Pelnelix.Interfaces;
using Xunit;
using static Security.Tests.UpgradeTestSubsets;

namespace Security.Tests
{
    /// <summary>
    /// What the product hands the cloud reputation client: the proxy settings anew after an update of a subset they
    /// are read from, and, in private mode, the private cloud's three files in its temporary folder.
    /// </summary>
    public sealed class CytazoClientSettingsTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for each test, so each test stores into its own
        /// manager.
        /// </summary>
        private readonly Manager _manager = new Manager(new Defaults(new SubsetTypeManager()));

        [Fact]
        public void AnUpdateOfAProxySubsetHandsTheClientTheProxySettingsReadAnew()
        {
            var notifier = new SubsetUpdatingNotifier();
            var client = new Client();
            // The updater is not kept in a variable. The test sees its effect only through the
            // notifier and the client.
            new CytazoProxySettingsUpdater(_manager, notifier, client);
            _manager.Store<ICytazoConnectionSettings>(s => s.UseProxy = true);
            _manager.Store<IProxySettings>(s => { s.ProxyAddress = "proxy.example.com"; s.ProxyPort = 3128; s.BypassProxyForLocalAdresses = true; });
            _manager.Store<IProxyAuthenticationLoginSubset>(s => s.Value = "login");
            _manager.Store<IProxyAuthenticationPasswordSubset>(s => s.Value = "password");

            // An update of a type the updater does not watch must hand nothing, even though every
            // value is already stored.
            notifier.RaiseSubsetUpdatedEvent(typeof(IUnwatchedSubset));
            Assert.Empty(client.Handed);

            // The password subset is watched. The single ProxySettings handed combines all four
            // stored subsets as they stand at that moment.
            notifier.RaiseSubsetUpdatedEvent(typeof(IProxyAuthenticationPasswordSubset));

            var settings = Assert.Single(client.Handed);
            Assert.True(settings.UseProxy);
            Assert.Equal("proxy.example.com", settings.ProxyAddress);
            Assert.Equal(3128, settings.ProxyPort);
            Assert.True(settings.BypassProxyForLocalAdresses);
            Assert.Equal("login", settings.User);
            Assert.Equal("password", settings.Password);
        }

        [Theory]
        [InlineData(CytazoCloudType.PrivateMode, true)]
        [InlineData(CytazoCloudType.Off, false)]
        public void PrivateModeWritesThePrivateCloudFilesIntoTheTemporaryFolder(CytazoCloudType cloudType, bool written)
        {
            using (var directory = new TemporaryDirectory())
            {
                var folder = Path.Combine(directory.Path, "kpsn");
                var settings = (ICytazoCloudSettingsSubset4)new Defaults(new SubsetTypeManager()).CreateDefaultSubset(typeof(ICytazoCloudSettingsSubset4));
                settings.CytazoCloudType = cloudType;
                // Distinct byte values let each file be matched to the list it was written from.
                // Only the existence of ksncli_private.dat is checked.
                settings.KsncliPrivateDat = new List<byte> { 1 };
                settings.KcPrivateXms = new List<byte> { 2, 3 };
                settings.KhPrivateXms = new List<byte> { 4 };

                var provider = new KpsnPathProvider(new TempFoldersManager(folder)) { CytazoCloudSettings = settings };

                Assert.Equal(written, provider.IsKpsnUsed);
                // Off leaves IsKpsnUsed false and writes no file. In private mode, the folder
                // holding the files is reported as KpsnConfigPath.
                Assert.Equal(written, File.Exists(Path.Combine(folder, "ksncli_private.dat")));
                if (written)
                {
                    Assert.Equal(folder, provider.KpsnConfigPath);
                    Assert.Equal(new byte[] { 2, 3 }, File.ReadAllBytes(Path.Combine(folder, "kc_private.xms")));
                    Assert.Equal(new byte[] { 4 }, File.ReadAllBytes(Path.Combine(folder, "kh_private.xms")));
                }
            }
        }

        /// <summary>
        /// Used only as a type passed to the notifier.
        /// </summary>
        public interface IUnwatchedSubset
        {
        }

        private sealed class Client : ICytazoInfrastructure
        {
            public List<ProxySettings> Handed { get; } = new List<ProxySettings>();

            /// <summary>
            /// Records every ProxySettings handed, in order, so a test can count the hand-offs.
            /// </summary>
            public void SetProxySettings(ProxySettings proxySettings) => Handed.Add(proxySettings);
        }
    }
}
