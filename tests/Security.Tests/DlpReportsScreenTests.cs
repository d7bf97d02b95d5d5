using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Enterprise.Common.Licensing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.Model;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Controls.Licensing.ViewModel;
using Enterprise.Ui.Mmc.Presentation.Dialogs;
using Enterprise.Ui.Mmc.Presentation.MmcActions;
using Microsoft.ManagementConsole;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The DLP reports' and licence keys' screens as the snap-in composes them for a server, against the server's
    /// stand-in: a report task run from the list adds its report to the ready reports, which is then deleted; the
    /// licence keys show the server's status. The console's dialogs are answered as a user would.
    /// </summary>
    public sealed class DlpReportsScreenTests : IDisposable
    {
        private readonly string _userSettingsFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string _previousUserSettingsFolder = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly RenviliaSnapIn _snapIn = new RenviliaSnapIn();
        private readonly Timer _user = new Timer { Interval = 50 };
        private ServerConnection _connection;
        private ScopeNode _screen;

        public DlpReportsScreenTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _userSettingsFolder);
            typeof(SnapIn).GetMethod("OnInitialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_snapIn, null);
            // The user confirms each question and closes each report window once it shows the report.
            _user.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is MessageDialog)
                    {
                        form.DialogResult = DialogResult.Yes;
                    }
                    else if (form.Controls.OfType<WebBrowser>().Any())
                    {
                        // Mono's WebBrowser has no engine to show the body with, so the window is known by its title.
                        ShownReport = form.Text;
                        form.Close();
                    }
                }
            };
            _user.Start();
        }

        private string ShownReport { get; set; }

        public void Dispose()
        {
            _user.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previousUserSettingsFolder);
            if (Directory.Exists(_userSettingsFolder))
            {
                Directory.Delete(_userSettingsFolder, true);
            }
        }

        [Fact]
        public void ATaskRunFromTheListShowsItsReportAndAddsItToTheReadyReportsWhichCanBeDeleted()
        {
            DlpReportsPaneViewModel pane = Connect<DlpReportsPaneViewModel>("Reports");
            // The task as its dialog saves it (the dialog's view is WPF's, which does not run under Mono).
            var tasks = _connection.ConfigurationManager.Load<IDlpKpiReportGenerationTaskSettingsSubset>();
            var task = ((IObjectCreator)new SubsetTypeManager()).CreateObject<IDlpKpiReportGenerationTaskSettings>();
            new DlpKpiReportTaskSettingsInitializer(new TestStrings(), new SubsetTypeManager()).InitializeNewTaskSettings(task);
            task.Name = "Weekly KPI " + Guid.NewGuid();
            task.ReportGenerationTaskScheduleSettings.ScheduleTimeZone.SerializedTimeZoneInfo = TimeZoneInfo.Utc.ToSerializedString();
            tasks.Items.Add(task);
            _connection.ConfigurationManager.Save(tasks);
            WaitFor(() => pane.TasksViewModel.Items.Any(item => item.Name == task.Name));

            pane.TasksViewModel.SelectItems(item => item.Name == task.Name);
            pane.TasksViewModel.LaunchTaskCommand.Execute(null);
            WaitFor(() => pane.ReportsViewModel.Items.Any(report => report.ReportName == task.Name));

            Assert.StartsWith(task.Name + " (", ShownReport);
            pane.ReportsViewModel.SelectItems(report => report.ReportName == task.Name);
            pane.ReportsViewModel.DeleteCommand.Execute(null);
            WaitFor(() => pane.ReportsViewModel.Items.All(report => report.ReportName != task.Name));
            pane.TasksViewModel.DeleteTaskCommand.Execute(null);
            WaitFor(() => pane.TasksViewModel.Items.All(item => item.Name != task.Name));
        }

        [Fact]
        public void TheLicenceKeysShowTheServersStatus()
        {
            var licensing = Connect<DlpLicensingViewModel>("Licence keys");
            bool shown = false;
            licensing.PropertyChanged += (sender, args) => shown |= args.PropertyName == "IsAdditionalKeyChangeable";

            Refresh();
            WaitFor(() => shown);

            Assert.Equal(LicenseKeyType.Absent, licensing.ActiveLicense.Key.Type);
            Assert.False(licensing.AdditionalLicense.IsExists);
            Assert.False(licensing.IsAdditionalKeyChangeable);
        }

        private TViewModel Connect<TViewModel>(string screen)
        {
            _snapIn.ServerConnectionManager.AddConnection("localhost");
            ScopeNode serverNode = _snapIn.RootNode.Children.Single();
            _connection = (ServerConnection)serverNode.Tag;
            _screen = serverNode.Children.Single(node => node.DisplayName == screen);
            return (TViewModel)_screen.Tag;
        }

        /// <summary>
        /// Runs the screen's Refresh action, which loads what the screen shows as its view does when it is shown.
        /// </summary>
        private void Refresh()
        {
            ((MmcPaneView)_screen.ViewDescriptions.First().Tag).Actions.Single(action => Equals(action.Tag, "Refresh")).Command.Execute(null);
        }

        /// <summary>
        /// Runs the console's thread, as MMC does, until the condition holds.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var time = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(time.Elapsed < TimeSpan.FromSeconds(30), "Timed out.");
                Application.DoEvents();
            }
        }
    }
}
