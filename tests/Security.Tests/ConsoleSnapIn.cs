using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Enterprise.Ui.Mmc.Presentation;
using Enterprise.Ui.Mmc.Presentation.MmcActions;
using Microsoft.ManagementConsole;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The console's snap-in as MMC starts it, with the user's settings in a folder of the test's own (Mono's folder of
    /// the user's application data), and the console's thread run as MMC runs it.
    /// </summary>
    internal sealed class ConsoleSnapIn : IDisposable
    {
        private readonly string _previousUserSettingsFolder = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ConsoleSnapIn()
        {
            Directory.CreateDirectory(UserSettingsFolder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", UserSettingsFolder);
            typeof(SnapIn).GetMethod("OnInitialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(SnapIn, null);
        }

        public string UserSettingsFolder { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public RenviliaSnapIn SnapIn { get; } = new RenviliaSnapIn();

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previousUserSettingsFolder);
            Directory.Delete(UserSettingsFolder, true);
        }

        /// <summary>
        /// Runs the screen's Refresh action, which loads what the screen shows as its view does when it is shown.
        /// </summary>
        public static void Refresh(ScopeNode screen)
        {
            ((MmcPaneView)screen.ViewDescriptions.First().Tag).Actions.Single(action => Equals(action.Tag, "Refresh")).Command.Execute(null);
        }

        /// <summary>
        /// Runs the console's thread until the condition holds, 30 seconds at most.
        /// </summary>
        public static void RunUntil(Func<bool> condition)
        {
            var time = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(time.Elapsed < TimeSpan.FromSeconds(30), "Timed out.");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
