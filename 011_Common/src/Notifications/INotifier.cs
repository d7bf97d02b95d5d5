using Enterprise.Notifications;

namespace Common.Notifications
{
    /// <summary>
    /// This interface describes the entity which can send notifications to its recipients.
    /// </summary>
    public interface INotifier
    {
        void Notify(IEntityValueProvider valueProvider);
    }
}
