/*
 * Runs one whole collection through InfoCollectorViewModel and SilentModeApplicationController,
 * with a task-group factory that yields no groups. The view model gets the archive folder and
 * executes its collect command. The test waits for the controller to report that the operation has
 * ended, then checks that progress reached 100 and that the general-info archive holds only the
 * collector's own log.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector;
using Enterprise.InfoCollector.GUI;
using Enterprise.InfoCollector.Services;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The window's view model starts the collection of the controller that it is given and follows it.
    /// </summary>
    public sealed class InfoCollectorViewModelTests
    {
        /// <summary>
        /// No task groups, so the collector's log is the only thing archived.
        /// </summary>
        private sealed class NoTaskGroupsFactory : ITaskGroupsFactory
        {
            public CollectorTaskGroup[] CreateTaskGroups(InfoCollectorLogger logger)
            {
                return new CollectorTaskGroup[0];
            }
        }

        [Fact]
        public void CollectCommandRunsTheCollectionIntoTheChosenFolder()
        {
            ProgramRunner.SeedMachineOnce();
            string folder = Path.Combine(Path.GetTempPath(), "viewmodel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var settings = new InfoCollectorSettings(new string[0], "P");
            using (var logger = new InfoCollectorLogger(Path.Combine(folder, "InfoCollector.log")))
            using (var controller = new SilentModeApplicationController(new NoTaskGroupsFactory(), settings, logger))
            using (var finished = new ManualResetEventSlim())
            {
                var viewModel = new InfoCollectorViewModel(settings, controller);
                // Registered before the command runs, so the end of the operation cannot be
                // missed; the one-minute wait bounds the test.
                controller.OperationStatusChanged += status => { if (!status.IsOperationInProgress) finished.Set(); };

                // The folder is set through the view model, and the archive is expected there.
                viewModel.ArchiveFolder = folder;
                viewModel.CollectInformationCommand.Execute(null);

                Assert.True(finished.Wait(TimeSpan.FromMinutes(1)));
                Assert.Equal(100, viewModel.ProgressPercentage);
                Assert.False(viewModel.IsOperationInProgress);
            }
            // Opened only after the logger and controller are disposed, once the collection has
            // finished.
            using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(folder, "P-GeneralInfo.zip")))
            {
                Assert.Equal(new[] { "InfoCollector.log" }, archive.Entries.Select(entry => entry.FullName));
            }
        }
    }
}
