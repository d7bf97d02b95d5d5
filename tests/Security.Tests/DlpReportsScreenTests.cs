using System;
using System.Linq;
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
        private readonly ConsoleSnapIn _console = new ConsoleSnapIn();
        private readonly Timer _user = new Timer { Interval = 50 };
        private ServerConnection _connection;
        private ScopeNode _screen;

        public DlpReportsScreenTests()
        {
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
            _console.Dispose();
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
            ConsoleSnapIn.RunUntil(() => pane.TasksViewModel.Items.Any(item => item.Name == task.Name));
            Assert.Equal("KPI report", pane.TasksViewModel.Items.Single(item => item.Name == task.Name).ReportType);

            pane.TasksViewModel.SelectItems(item => item.Name == task.Name);
            pane.TasksViewModel.LaunchTaskCommand.Execute(null);
            ConsoleSnapIn.RunUntil(() => pane.ReportsViewModel.Items.Any(report => report.ReportName == task.Name));

            Assert.StartsWith(task.Name + " (", ShownReport);
            pane.ReportsViewModel.SelectItems(report => report.ReportName == task.Name);
            pane.ReportsViewModel.DeleteCommand.Execute(null);
            ConsoleSnapIn.RunUntil(() => pane.ReportsViewModel.Items.All(report => report.ReportName != task.Name));
            pane.TasksViewModel.DeleteTaskCommand.Execute(null);
            ConsoleSnapIn.RunUntil(() => pane.TasksViewModel.Items.All(item => item.Name != task.Name));
        }

        [Fact]
        public void TheLicenceKeysShowTheServersStatus()
        {
            var licensing = Connect<DlpLicensingViewModel>("Licence keys");
            bool shown = false;
            licensing.PropertyChanged += (sender, args) => shown |= args.PropertyName == "IsAdditionalKeyChangeable";

            ConsoleSnapIn.Refresh(_screen);
            ConsoleSnapIn.RunUntil(() => shown);

            Assert.Equal(LicenseKeyType.Absent, licensing.ActiveLicense.Key.Type);
            Assert.False(licensing.AdditionalLicense.IsExists);
            Assert.False(licensing.IsAdditionalKeyChangeable);
        }

        private TViewModel Connect<TViewModel>(string screen)
        {
            _console.SnapIn.ServerConnectionManager.AddConnection("localhost");
            ScopeNode serverNode = _console.SnapIn.RootNode.Children.Single();
            _connection = (ServerConnection)serverNode.Tag;
            _screen = serverNode.Children.Single(node => node.DisplayName == screen);
            return (TViewModel)_screen.Tag;
        }
    }
}
