/*
 * Scheduled task that exposes whether a licensing notification should be sent.
 */
using Enterprise.Scheduling;

namespace Common.Licensing
{
    public interface ILicensingNotificationTask : ITask
    {
        bool ShouldSendNotification { get; }
    }
}
