using Enterprise.Common.Logging;
using Enterprise.Notifications;

namespace Common.Notifications
{
    /// <summary>
    /// <see cref="INotifier"/> that wraps another notifier and writes an event to the component logger.
    /// </summary>
    public sealed class ReactiveTestNotifier : INotifier
    {
        /// <summary>
        /// Component logger for notification events.
        /// </summary>
        private readonly IComponentLogger<NotificationEvents> _componentLogger;

        /// <summary>
        /// Event type.
        /// </summary>
        private readonly NotificationEvents _eventType;

        /// <summary>
        /// Notifier wrapped.
        /// </summary>
        private readonly INotifier _wrapped;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReactiveTestNotifier"/> class.
        /// </summary>
        /// <param name="componentLogger">The component logger for notification events.</param>
        /// <param name="eventType">Event type.</param>
        /// <param name="wrapped">Notifier  wrapped.</param>
        public ReactiveTestNotifier(IComponentLogger<NotificationEvents> componentLogger, NotificationEvents eventType, INotifier wrapped)
        {
            _componentLogger = componentLogger;
            _eventType = eventType;
            _wrapped = wrapped;
        }

        /// <summary>
        /// Notifies using the specified value provider.
        /// </summary>
        /// <param name="valueProvider">The value provider.</param>
        public void Notify(IEntityValueProvider valueProvider)
        {
            // The wrapped notifier runs first; the component event is written only if it returns
            // normally, so a failed delivery records no event.
            _wrapped.Notify(valueProvider);
            // One event per successful delivery, of the type fixed at construction.
            _componentLogger.Write(_eventType);
        }
    }
}
