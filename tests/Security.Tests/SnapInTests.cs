/*
 * Drives the console snap-in through a ConsoleSnapIn host that each test creates and then
 * disposes. Connections are added or removed through the snap-in's connection manager. The tests
 * then check three things: the scope tree under the root node, the root pane's server list, and
 * the saved server list file in the host's user settings folder. The private fields _uiJobExecuter
 * and _commonUiServices are read by reflection to reach the job executer and the UI services. The
 * threading test builds a second host on its own background thread. The picker test drives a modal
 * dialog from a Windows Forms timer that ticks while PickObjects is blocked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Thread = System.Threading.Thread;
using System.Windows.Forms;
using Enterprise.Common.Interop.Interfaces;
using Enterprise.Common.Threading;
using Enterprise.Common.Ui;
using Enterprise.Ui.Mmc.ConnectionManagement;
using Enterprise.Ui.Mmc.Presentation;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;
using Enterprise.Ui.Mmc.Presentation.Services;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using Microsoft.ManagementConsole;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The console's start as MMC makes it: the snap-in's root node holds the start page, a server connected from it
    /// gets its node with a node for each screen, and the user's saved server list follows the connections; the
    /// directory object picker of its UI services searches the LDAP stand-in for Active Directory (stubs/ldap/start.sh).
    /// </summary>
    public sealed class SnapInTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets a fresh host,
        /// and Dispose tears it down; _snapIn is the host's snap-in, taken once in the constructor.
        /// </summary>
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
            // This one AddConnection call is expected to update all three places checked below:
            // the root pane's list, the tree and the saved file.
            _snapIn.ServerConnectionManager.AddConnection("localhost");

            var rootPane = Assert.IsType<RootPaneViewModel>(_snapIn.RootNode.Tag);
            Assert.Equal(new[] { "localhost" }, rootPane.Servers.Select(server => server.ServerName));
            // Assert.Single fails unless exactly one server node hangs under the root after the
            // one connection.
            ScopeNode serverNode = Assert.Single(_snapIn.RootNode.Children);
            Assert.Equal("localhost", Assert.IsType<ServerConnection>(serverNode.Tag).ServerName);
            // Assert.Equal compares the sequences in order, so the screen nodes must appear in
            // exactly this order.
            Assert.Equal(new[] { "DLP dashboard", "Categories and policies", "Incidents", "Reports", "Licence keys" },
                serverNode.Children.Select(node => node.DisplayName));
            // The saved list is checked as raw file text, so this depends on each server being
            // written as an Item element.
            Assert.Contains("<Item>localhost</Item>", ReadSavedServerList());
        }

        [Fact]
        public void TheConsolesJobsAndLongOperationsEndOnTheSnapInsThreadWhicheverThreadMadeTheProcesssFirstControl()
        {
            // Mono's Windows Forms context sends its jobs to the thread of the process's first control: this one.
            new Control().Dispose();
            // These three are written on the other thread and read only after Join; exceptions
            // there are caught into failure so that Assert.Null reports them on the test thread.
            Thread jobThread = null;
            Thread operationEndThread = null;
            Exception failure = null;
            // The host is built on a new thread after the test thread has already made the
            // process's first control, so jobs landing here show that the snap-in uses its own
            // thread and not the first control's.
            var mmcThread = new Thread(() =>
            {
                try
                {
                    using (var console = new ConsoleSnapIn())
                    {
                        var jobs = (IUiJobExecuter)typeof(RenviliaSnapIn).GetField("_uiJobExecuter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(console.SnapIn);
                        jobs.Add(new Job(() => jobThread = Thread.CurrentThread));
                        // The job is expected to run on this same thread, so the wait must let the
                        // thread take its queued work instead of blocking it.
                        ConsoleSnapIn.RunUntil(() => jobThread != null);
                        var ui = (ICommonUiServices)typeof(RenviliaSnapIn).GetField("_commonUiServices", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(console.SnapIn);
                        // The outer lambda is the operation and the lambda it returns is run at
                        // the operation's end, which records the thread that end runs on.
                        ui.TrackableAsyncOperationPerformer.Execute("Operation", () => () => operationEndThread = Thread.CurrentThread);
                    }
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
            }) { IsBackground = true };

            mmcThread.Start();

            // Join returns false once 40 seconds pass, which becomes the timeout message instead
            // of a hung test.
            Assert.True(mmcThread.Join(TimeSpan.FromSeconds(40)), "Timed out.");
            Assert.Null(failure);
            // Assert.Same compares the Thread objects by reference, so the job must have run on
            // exactly this thread.
            Assert.Same(mmcThread, jobThread);
            Assert.Same(mmcThread, operationEndThread);
        }

        [Fact]
        public void DisconnectedServerLeavesTheTreeAndTheSavedList()
        {
            _snapIn.ServerConnectionManager.AddConnection("localhost");
            _snapIn.ServerConnectionManager.AddConnection("exchange");

            _snapIn.ServerConnectionManager.RemoveConnection("localhost");

            // The node shows "Server " before the name, while the root pane and the saved list
            // hold the bare name.
            Assert.Equal(new[] { "Server exchange" }, _snapIn.RootNode.Children.Select(node => node.DisplayName));
            Assert.Equal(new[] { "exchange" }, ((RootPaneViewModel)_snapIn.RootNode.Tag).Servers.Select(server => server.ServerName));
            // DoesNotContain searches the whole file text, so any leftover "localhost" anywhere in
            // it fails the test.
            Assert.DoesNotContain("localhost", ReadSavedServerList());
        }

        [Fact]
        public void ThePickerFindsTheDomainsUsersAndGroupsByTheStartOfTheirNames()
        {
            // Pick returns the texts shown in the dialog's list; a lower-case "al" still finds the
            // entry, and the first result is the object handed back.
            Assert.Equal(new[] { "Alice Archer (aarcher@corp.renvilia.test)" }, Pick("al", out ObjectSelection user));
            Assert.Equal(new[] { "aarcher@corp.renvilia.test", "user", "5f1e0c2a-8d3b-4c6e-9a7f-2b4d6c8e000b" },
                new[] { user.Name, user.ObjectClass, user.ObjectGuid.ToString() });
            Assert.Equal(new[] { "Finance (finance)" }, Pick("Fin", out ObjectSelection group));
            Assert.Equal("group", group.ObjectClass);
            // No name starts with "Zoe", so the dialog is cancelled and picked comes back null.
            Assert.Empty(Pick("Zoe", out ObjectSelection none));
            Assert.Null(none);
        }

        /// <summary>
        /// Opens the picker, where the user types the name, clicks Find and chooses the first object found, if any.
        /// </summary>
        private IEnumerable<string> Pick(string name, out ObjectSelection picked)
        {
            // Pick works on the snap-in's own UI services, so the search goes through the same
            // picker the console uses.
            var ui = (ICommonUiServices)typeof(RenviliaSnapIn).GetField("_commonUiServices", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_snapIn);
            string[] found = null;
            // PickObjects shows the dialog modally and does not return until it closes, so this
            // Windows Forms timer plays the user: its ticks run inside the dialog's message loop
            // every 50 ms.
            using (var user = new Timer { Interval = 50 })
            {
                user.Tick += delegate
                {
                    // ToList copies OpenForms first, because the clicks below close the dialog and
                    // would change the collection while it is being enumerated.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "PickerDialog").ToList())
                    {
                        // Flattens two levels only: each top-level control, followed by its direct
                        // children. A control nested deeper would not be found.
                        Control[] controls = dialog.Controls.Cast<Control>().SelectMany(control => control.Controls.Cast<Control>().Prepend(control)).ToArray();
                        controls.OfType<TextBox>().Single().Text = name;
                        // The Find button is the only button with DialogResult.None; OK and Cancel
                        // carry their own results.
                        controls.OfType<Button>().Single(button => button.DialogResult == DialogResult.None).PerformClick();
                        var list = controls.OfType<ListBox>().Single();
                        found = list.Items.Cast<object>().Select(item => item.ToString()).ToArray();
                        // An index of -1 clears the selection when nothing was found.
                        list.SelectedIndex = found.Length > 0 ? 0 : -1;
                        // With results, OK closes the dialog and returns the selected first item;
                        // with none, Cancel closes it, so PickObjects yields nothing and
                        // SingleOrDefault gives null.
                        controls.OfType<Button>().Single(button => button.DialogResult == (found.Length > 0 ? DialogResult.OK : DialogResult.Cancel)).PerformClick();
                    }
                };
                user.Start();
                // SingleOrDefault throws if the picker returns more than one object.
                picked = ui.AdObjectPicker.PickObjects().SingleOrDefault();
            }

            // found stays null if no tick ever saw the dialog.
            return found;
        }

        private string ReadSavedServerList()
        {
            // The list sits in nested vendor and product folders under the host's settings folder,
            // in a file named after the IRootPaneSubset interface.
            return File.ReadAllText(Path.Combine(_console.UserSettingsFolder, "Daldario Lab", "RENVILIA Console", "IRootPaneSubset.config"));
        }
    }
}
