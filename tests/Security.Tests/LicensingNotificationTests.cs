/*
 * Checks the rules by which the licence notification tasks decide to notify, and the values the
 * notices carry. A settable status provider supplies the licensing status that each task reads.
 * The notifier records every notice, and the resources return text built from the resource name,
 * which the expected values show. The blacklist task runs an update task first and judges the
 * status that update leaves behind. The ticket-expiration task reads a fixed clock and the last
 * activation-ticket refresh status code.
 */
using System;
using System.Collections.Generic;
using Common.Licensing;
using Common.Notifications;
using Configuration.SecurityForExchange.Notifications;
using Enterprise.Common.Licensing;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Licensing;
using Enterprise.Notifications;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Scheduling;
using Enterprise.Scheduling.Remote;
using Xunit;
using LicensingStatusInfo = Enterprise.Common.Licensing.LicensingStatusInfo;
using LicenseOperationStatusCode = Enterprise.Common.Licensing.LicenseOperationStatusCode;

namespace Security.Tests
{
    /// <summary>
    /// When the licence notification tasks notify: a missing, blacklisted or expired licence, and a licence expiring
    /// within the configured days; an activation ticket run out before the licence; what the notice carries.
    /// </summary>
    public sealed class LicensingNotificationTests
    {
        private readonly StatusProvider _status = new StatusProvider();
        private readonly Notifier _notifier = new Notifier();
        private readonly TestStrings _resources = new TestStrings();

        [Theory]
        [InlineData(InvalidityReason.NoLicenseKey, true, false, false)]
        [InlineData(InvalidityReason.BlackListed, false, true, false)]
        [InlineData(InvalidityReason.Expired, false, false, true)]
        [InlineData(InvalidityReason.Valid, false, false, false)]
        [InlineData(InvalidityReason.Corrupted, false, false, false)]
        public void EachReasonTaskNotifiesOnlyForItsOwnReason(InvalidityReason reason, bool notInstalled, bool blacklisted, bool outdated)
        {
            _status.Status = Status(reason, isFunctional: false, daysLeft: 0);

            // A corrupted or valid licence triggers none of the three reason tasks; each one
            // reacts only to its own reason.
            Assert.Equal(notInstalled, new LicenseNotInstalledNotificationTask(_notifier, _status, _resources).ShouldSendNotification);
            // An update with a null status is safe here, since only ShouldSendNotification is read
            // and the update never runs.
            Assert.Equal(blacklisted, new LicensingBlacklistedTask(_notifier, _status, new Updater(_status, null), _resources).ShouldSendNotification);
            Assert.Equal(outdated, new LicensingOutdatedTask(_notifier, _status, _resources).ShouldSendNotification);
        }

        [Theory]
        [InlineData(true, InvalidityReason.Valid, 30, true)]
        [InlineData(true, InvalidityReason.Valid, 10, true)]
        [InlineData(true, InvalidityReason.Valid, 31, false)]
        [InlineData(false, InvalidityReason.Valid, 10, false)]
        [InlineData(true, InvalidityReason.Expired, 10, false)]
        public void ExpirationNotifiesAWorkingLicenceWithinTheConfiguredDaysButNotAnExpiredOne(bool isFunctional, InvalidityReason reason, int daysLeft, bool expected)
        {
            _status.Status = Status(reason, isFunctional, daysLeft);
            // The task reads the configured days from this subset.
            var task = new LicensingExpirationTask(_notifier, _status, _resources) { NotificationsSubset = Notifications(30) };

            Assert.Equal(expected, task.ShouldSendNotification);
        }

        [Fact]
        public void ExecuteNotifiesOnceWithTheLicenceEntitiesWhenTheRuleHoldsAndNotOtherwise()
        {
            var task = new LicensingOutdatedTask(_notifier, _status, _resources);

            _status.Status = Status(InvalidityReason.Valid, true, 100);
            // A valid licence gives no notice, even on a scheduled run.
            task.Execute(TaskStartReason.Scheduled);
            Assert.Empty(_notifier.Notices);

            _status.Status = Status(InvalidityReason.Expired, false, -3);
            task.Execute(TaskStartReason.Scheduled);

            // A notice's entities come from the status: days left as text, the reason's name, and
            // the empty-number resource text when no key is present.
            var notice = Assert.Single(_notifier.Notices);
            Assert.True(notice.TryGetValue("LICENSE_DAYS_TILL_EXPIRATION", out var days));
            Assert.Equal("-3", days);
            Assert.True(notice.TryGetValue("LICENSE_INVALIDITY_REASON", out var reason));
            Assert.Equal("Expired", reason);
            Assert.True(notice.TryGetValue("LICENSE_NUMBER", out var number));
            Assert.Equal("text of Licensing_EmptyLicenseNumber", number);
            // Names the notice does not know return false rather than throwing.
            Assert.False(notice.TryGetValue("UNKNOWN", out _));
        }

        [Fact]
        public void TheBlacklistTaskDecidesOnTheStatusThatItsUpdateLeaves()
        {
            _status.Status = Status(InvalidityReason.Valid, true, 100);
            var updater = new Updater(_status, Status(InvalidityReason.BlackListed, false, 100));
            var task = new LicensingBlacklistedTask(_notifier, _status, updater, _resources);

            // The update runs first and turns the status to blacklisted, so the task notifies
            // although the status was valid beforehand.
            task.Execute(TaskStartReason.Scheduled);

            Assert.True(updater.Executed);
            Assert.Single(_notifier.Notices);
            // Progress is the update task's progress.
            Assert.Equal("progress", task.ReportProgress());
        }

        /// <summary>
        /// The clock's now lies after the earlier licence end and before the later one. Only an
        /// installed ticket with zero days left on the key, while the licence has not yet ended,
        /// gives true.
        /// </summary>
        [Theory]
        [InlineData(true, true, 2031, 0, true)]
        [InlineData(true, true, 2031, 1, false)]
        [InlineData(true, false, 2031, 0, false)]
        [InlineData(true, true, 2029, 0, false)]
        public void TicketExpirationNotifiesAnInstalledTicketWithNoDaysLeftWhileTheLicenceRuns(bool isInstalled, bool isTicket, int licenceEndYear, int keyDaysLeft, bool expected)
        {
            _status.Status = TicketStatus(isInstalled, isTicket, new DateTime(licenceEndYear, 1, 1), keyDaysLeft);

            Assert.Equal(expected, TicketExpiration(LicenseOperationStatusCode.KeyIsInvalid).ShouldSendNotification);
        }

        [Fact]
        public void TheTicketExpirationNoticeCarriesTheTextOfTheLastUpdateError()
        {
            _status.Status = TicketStatus(true, true, new DateTime(2031, 1, 1), 0);

            // The notice turns the last refresh status code into its resource text.
            TicketExpiration(LicenseOperationStatusCode.CantRegKeyBlacklisted).Execute(TaskStartReason.Scheduled);

            Assert.True(Assert.Single(_notifier.Notices).TryGetValue("TICKET_UPDATE_ERROR", out var error));
            Assert.Equal("text of Licensing_CantRegKeyBlacklisted", error);
        }

        private LicensingTicketExpirationTask TicketExpiration(LicenseOperationStatusCode lastStatusCode)
        {
            // The refresh status subset is built through the object creator, and its last status
            // code is set for the task to report.
            var refreshStatus = ((IObjectCreator)new SubsetTypeManager()).CreateObject<IActivationTicketRefreshStatusSubset>();
            refreshStatus.LastStatusCode = lastStatusCode;
            // The fixed clock makes "now" the same on every run.
            return new LicensingTicketExpirationTask(_notifier, _status, new FixedClock(new DateTime(2030, 1, 1)), _resources, new Logger()) { ActivationTicketRefreshStatus = refreshStatus };
        }

        private static LicensingStatusInfo2 TicketStatus(bool isInstalled, bool isTicket, DateTime licenceEnd, int keyDaysLeft)
        {
            // The key carries the installed and ticket flags and the days left tested above; the
            // other arguments stay fixed.
            var key = new LicenseKeyInfo2(Enterprise.Pelnelix.Interfaces.Licensing.LicenseKeyType.Commercial, licenceEnd, keyDaysLeft, "owner", 1, "1", isInstalled, 365, isTicket,
                DateTime.MinValue, SubscriptionInfo.Absent, string.Empty, string.Empty);
            return new LicensingStatusInfo2(key, LicenseKeyInfo2.Absent, DateTime.MinValue, licenceEnd, keyDaysLeft, 0, InvalidityReason.Valid, true, true);
        }

        private static INotificationListSubset3 Notifications(int expirationDays)
        {
            var creator = (IObjectCreator)new SubsetTypeManager();
            var subset = creator.CreateObject<INotificationListSubset3>();
            subset.LicenseNotificationsSettings = creator.CreateObject<ILicenseNotificationsSettings>();
            subset.LicenseNotificationsSettings.ExpirationDays = expirationDays;
            return subset;
        }

        private static LicensingStatusInfo2 Status(InvalidityReason reason, bool isFunctional, int daysLeft)
        {
            // No keys and a fixed licence end; only the reason, the functional flag and the days
            // left vary.
            return new LicensingStatusInfo2(LicenseKeyInfo2.Absent, LicenseKeyInfo2.Absent, DateTime.MinValue,
                new DateTime(2030, 1, 1), daysLeft, 0, reason, isFunctional, true);
        }

        private sealed class StatusProvider : ILicensingStatusProvider
        {
            public LicensingStatusInfo2 Status { get; set; }

            /// <summary>
            /// Throws, so any task that reads the older status form fails the test.
            /// </summary>
            public LicensingStatusInfo GetLicensingStatusInfo() => throw new NotSupportedException();

            public LicensingStatusInfo2 GetLicensingStatusInfo2() => Status;
        }

        private sealed class Updater : ITask, IProgressReporter
        {
            private readonly StatusProvider _provider;
            private readonly LicensingStatusInfo2 _after;

            public Updater(StatusProvider provider, LicensingStatusInfo2 after)
            {
                _provider = provider;
                _after = after;
            }

            public bool Executed { get; private set; }

            public void Execute(TaskStartReason taskStartReason)
            {
                Executed = true;
                // Replaces the shared status, so a task that reads it after this run sees the new
                // value.
                _provider.Status = _after;
            }

            public void TryAbort()
            {
            }

            public object ReportProgress() => "progress";
        }

        private sealed class Notifier : INotifier
        {
            public List<IEntityValueProvider> Notices { get; } = new List<IEntityValueProvider>();

            /// <summary>
            /// Keeps every notice, so the tests can count them and read their entity values.
            /// </summary>
            public void Notify(IEntityValueProvider valueProvider) => Notices.Add(valueProvider);
        }

        private sealed class Logger : IComponentLogger
        {
            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }
    }
}
