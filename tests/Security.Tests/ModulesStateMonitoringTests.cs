/*
 * Drives the monitoring daemon one poll at a time. The test-owned Executer keeps each scheduled
 * job in Pending, and RunPending runs it, so no test has to wait for real time. Poll sets the
 * brief dashboard data that the next read returns and then runs the queued job, so each call is
 * exactly one comparison against the states of the poll before. The fake dashboard counts its
 * reads, and the fake event log turns each write into one "severity category id message" string,
 * so assertions compare whole entries. xUnit builds a new instance for every test, so no daemon
 * state carries from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Configuration.Diagnostics;
using Common.Dashboard;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using Xunit;
using static Security.Tests.PendingDelayedJobs;

namespace Security.Tests
{
    /// <summary>
    /// The modules state monitoring daemon: every 30 seconds it compares each module's state on the dashboard with
    /// the one of the poll before and writes the changes that matter to the event log (scanners under 1009, the
    /// databases under 1010); the polls run until the daemon is disposed.
    /// </summary>
    public sealed class ModulesStateMonitoringTests
    {
        private readonly Executer _executer = new Executer();
        private readonly Dashboard _dashboard = new Dashboard();
        private readonly EventLog _eventLog = new EventLog();
        /// <summary>
        /// Created in the constructor because it needs the three fakes above. Construction alone
        /// queues the first poll: the first test finds one pending 30-second job before calling
        /// anything else.
        /// </summary>
        private readonly ModulesStateMonitoringDaemon _daemon;

        public ModulesStateMonitoringTests()
        {
            _daemon = new ModulesStateMonitoringDaemon(_dashboard, _eventLog, ResourceProvider.Default, _executer);
        }

        [Fact]
        public void ItPollsEveryThirtySecondsFromItsStartUntilDisposed()
        {
            Assert.Equal(TimeSpan.FromSeconds(30), Assert.Single(_executer.Pending).Delay);

            // Each RunPending runs the queued poll. The poll reads the dashboard once and queues
            // the next poll, so two runs give two reads and still leave exactly one pending job.
            _executer.RunPending();
            _executer.RunPending();
            Assert.Equal(2, _dashboard.Reads);
            Assert.Equal(TimeSpan.FromSeconds(30), Assert.Single(_executer.Pending).Delay);

            // Disposing removes the queued poll, which ends the chain.
            _daemon.Dispose();
            Assert.Empty(_executer.Pending);
        }

        [Fact]
        public void AModuleTurnedOffWithErrorsAndBackRunningIsWrittenOnceEachWithItsSeverity()
        {
            // The first TurnedOff is written and the repeat is not, because it equals the previous
            // poll's state. WorksWithErrors is written as a Warning with the error text on a new
            // line. The Running that follows it is written as Information. SQL Server stays at the
            // default NotInstalled throughout and adds no entry.
            Poll(antispam: ProductComponentState.TurnedOff);
            Poll(antispam: ProductComponentState.TurnedOff);
            Poll(antispam: ProductComponentState.WorksWithErrors, error: "engine failed");
            Poll(antispam: ProductComponentState.Running);

            Assert.Equal(
                new[]
                {
                    "Information AntispamScanner 1009 Anti-spam module: Turned off",
                    "Warning AntispamScanner 1009 Anti-spam module: Works with errors" + Environment.NewLine + "engine failed",
                    "Information AntispamScanner 1009 Anti-spam module: Running",
                },
                _eventLog.Entries);
        }

        [Fact]
        public void InstallingRemovingOrStartingAModuleThatWasNotOffIsNotWritten()
        {
            // None of these changes is written. Unlike the Running after WorksWithErrors in the
            // test above, a Running that follows NotInstalled or ImpossibleToInstall writes
            // nothing.
            Poll(antispam: ProductComponentState.Running);
            Poll(antispam: ProductComponentState.NotInstalled);
            Poll(antispam: ProductComponentState.ImpossibleToInstall);
            Poll(antispam: ProductComponentState.Running);

            Assert.Empty(_eventLog.Entries);
        }

        [Fact]
        public void ADatabaseReturningToServiceIsWrittenAsAvailableUnderItsOwnEventId()
        {
            // The database is written under category Database and id 1010. Its return to Running
            // is worded "Available", where a scanner's return is worded "Running".
            Poll(sqlServer: ProductComponentState.WorksWithErrors, error: "login failed");
            Poll(sqlServer: ProductComponentState.Running);

            Assert.Equal(
                new[]
                {
                    "Warning Database 1010 Database: Works with errors" + Environment.NewLine + "login failed",
                    "Information Database 1010 Database: Available",
                },
                _eventLog.Entries);
        }

        [Fact]
        public void APollThatFailsKeepsTheEarlierStatesSoTheNextPollWritesTheChangesAgain()
        {
            // This poll throws ContractViolationException out of RunPending. The count of two
            // below shows that anti-spam's TurnedOff was written during the failed poll, and
            // written again by the next poll because the failed poll's states were not kept.
            Assert.Throws<ContractViolationException>(() => Poll(antispam: ProductComponentState.TurnedOff, sqlServer: ProductComponentState.TurnedOff));
            Poll(antispam: ProductComponentState.TurnedOff);

            Assert.Equal(2, _eventLog.Entries.Count(entry => entry.StartsWith("Information AntispamScanner")));
        }

        [Fact]
        public void ADisabledDaemonReadsNothing()
        {
            // Once disabled, running the queued job does not read the dashboard, so Reads stays 0
            // and nothing is written.
            _daemon.IsEnabled = false;

            Poll(antispam: ProductComponentState.TurnedOff);

            Assert.Equal(0, _dashboard.Reads);
            Assert.Empty(_eventLog.Entries);
        }

        /// <summary>
        /// Both modules default to NotInstalled so that a test names only the module it changes.
        /// The one error text goes into both descriptions.
        /// </summary>
        private void Poll(ProductComponentState antispam = ProductComponentState.NotInstalled, ProductComponentState sqlServer = ProductComponentState.NotInstalled, string error = null)
        {
            // A new DashboardBriefData for every poll, so no poll sees an object changed after an
            // earlier read.
            _dashboard.Next = new DashboardBriefData();
            _dashboard.Next.DeploymentDetails.Antispam = new ProductComponentStateWithDescription(antispam, error);
            _dashboard.Next.DeploymentDetails.SqlServer = new ProductComponentStateWithDescription(sqlServer, error);
            _executer.RunPending();
        }

        private sealed class Dashboard : IDashboardDataProvider
        {
            public DashboardBriefData Next = new DashboardBriefData();

            public int Reads { get; private set; }

            /// <summary>
            /// Throws, so the tests pass only while polls read ProvideBriefData alone.
            /// </summary>
            public DashboardData ProvideData() => throw new NotSupportedException();

            public DashboardBriefData ProvideBriefData()
            {
                Reads++;
                return Next;
            }
        }

        private sealed class EventLog : IEventLogLogger
        {
            public readonly List<string> Entries = new List<string>();

            public void Write(string message, EventSeverity severity, string category, int eventId)
            {
                // Severity prints by its enum name, for example "Warning", which the expected
                // strings rely on.
                Entries.Add(severity + " " + category + " " + eventId + " " + message);
            }
        }
    }
}
