/*
 * Pairs a blacklisted-license notification with a wrapped progress-reporting task. Execute and
 * TryAbort forward to the wrapped task first and then run the base notification logic, which sends
 * only when the licensing status reports the key as blacklisted. Progress queries are answered
 * entirely by the wrapped task.
 */
using Common.Notifications;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Licensing;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Scheduling;
using Enterprise.Scheduling.Remote;
using Configuration.SecurityForExchange.Notifications;
using Enterprise.Common.Localizing;

namespace Common.Licensing
{
    public sealed class LicensingBlacklistedTask : LicensingNotificationTaskBase, IProgressReporter
    {
        private readonly IProgressReporter _updaterTask;

        public LicensingBlacklistedTask(INotifier notifier, ILicensingStatusProvider licensingStatusProvider, IProgressReporter updaterTask, IResourceProvider resourceProvider)
            : base(notifier, licensingStatusProvider, resourceProvider)
        {
            _updaterTask = updaterTask;
        }

        public override bool ShouldSendNotification
        {
            get { return LicensingStatus.InvalidityReason == InvalidityReason.BlackListed; }
        }

        public object ReportProgress()
        {
            return _updaterTask.ReportProgress();
        }

        /// <summary>
        /// The wrapped reporter must also implement ITask, or the cast below throws
        /// InvalidCastException before any notification is considered.
        /// </summary>
        public override void Execute(TaskStartReason taskStartReason)
        {
            ((ITask) _updaterTask).Execute(taskStartReason);
            // This runs only after the wrapped Execute returns; if that call throws, the blacklist
            // check and notification are skipped.
            base.Execute(taskStartReason);
        }

        public override void TryAbort()
        {
            ((ITask) _updaterTask).TryAbort();
            // Aborting follows the same order: the wrapped task first, then the base, which does
            // nothing by default.
            base.TryAbort();
        }
    }
}
