using System.Collections.Generic;
using System.Linq;
using Common.Emailing;
using Configuration.SecurityForExchange.Notifications;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Mailing;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Notifications;
using Enterprise.Notifications.Notifiers;
using Enterprise.Notifications.Transformation;

namespace Common.Notifications
{
    /// <summary>
    /// Factory to create <see cref="INotifier"/>.
    /// </summary>
    public sealed class NotifierFactory
    {
        /// <summary>
        /// Factory to create email.
        /// </summary>
        private readonly ITemplatedEmailFactory _emailFactory;

        /// <summary>
        /// Email sender.
        /// </summary>
        private readonly IEmailSender _emailSender;

        /// <summary>
        /// Email template.
        /// </summary>
        private readonly EmailTemplate _emailTemplate;

        /// <summary>
        /// Event log notifier.
        /// </summary>
        private readonly INotifier _eventLogNotifier;

        /// <summary>
        /// Product log notifier.
        /// </summary>
        private readonly INotifier _productLogNotifier;

        /// <summary>
        /// Component logger for notification events.
        /// </summary>
        private readonly IComponentLogger<NotificationEvents> _componentLogger;

        /// <summary>
        /// Event type for email notifications.
        /// </summary>
        private readonly NotificationEvents _emailEventType;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifierFactory"/> class.
        /// </summary>
        /// <param name="emailFactory">The email factory.</param>
        /// <param name="emailSender">The email sender.</param>
        /// <param name="emailTemplate">The email template.</param>
        /// <param name="eventLogNotifier">The event log notifier.</param>
        /// <param name="productLogNotifier">The product log notifier.</param>
        /// <param name="componentLogger">The component logger for notification events.</param>
        /// <param name="emailEventType">Event type for email notifications.</param>
        /// <param name="eventlogEventType">Event type for event log notifications.</param>
        public NotifierFactory(ITemplatedEmailFactory emailFactory, IEmailSender emailSender, EmailTemplate emailTemplate, EventLogNotifier eventLogNotifier,
                               INotifier productLogNotifier, IComponentLogger<NotificationEvents> componentLogger, NotificationEvents emailEventType,
                               NotificationEvents eventlogEventType)
        {
            _emailFactory = emailFactory;
            _emailSender = emailSender;
            _emailTemplate = emailTemplate;
            // The event log notifier is wrapped once and shared by every aggregator this factory
            // creates, so each delivery also writes the event log event type to the component
            // logger.
            _eventLogNotifier = new ReactiveTestNotifier(componentLogger, eventlogEventType, eventLogNotifier);
            _productLogNotifier = productLogNotifier;
            _componentLogger = componentLogger;
            _emailEventType = emailEventType;
        }

        /// <summary>
        /// Creates the notifier.
        /// </summary>
        /// <param name="subset">The subset.</param>
        /// <param name="administratorEmails">The administrator emails.</param>
        /// <returns>The aggregated notifier.</returns>
        public INotifier CreateNotifier(ISystemEventsNotificationsSettings subset, string administratorEmails)
        {
            // The product log notifier is always included and always first, so it runs before the
            // event log and email notifiers and is never skipped by settings.
            var notifiers = new List<INotifier>
            {
                _productLogNotifier
            };

            // The event log notifier is added only when the subset asks for it; otherwise nothing
            // is written there.
            if (subset.DoSaveToEventLog)
            {
                notifiers.Add(_eventLogNotifier);
            }

            var recipients = GetRecipients(subset, administratorEmails);

            // When no non-blank address remains, no email notifier is created at all, so no email
            // event type is written either.
            if (recipients.Any())
            {
                notifiers.Add(CreateReactiveTestEmailNotifier(recipients));
            }

            // The aggregator holds at most three notifiers: product log, event log, email, in that
            // order.
            return new NotifierAggregator(notifiers.ToArray());
        }

        /// <summary>
        /// Gets the recipients.
        /// </summary>
        /// <param name="subset">The subset.</param>
        /// <param name="administratorEmails">The administrator emails.</param>
        /// <returns>The non-blank recipients.</returns>
        private static List<string> GetRecipients(ISystemEventsNotificationsSettings subset, string administratorEmails)
        {
            var recipients = new List<string>();

            if (subset.DoSendToAdditionalAddresses)
            {
                recipients.AddRange(EmailHelper.SplitRecipients(subset.AdditionalAddresses));
            }

            if (subset.DoSendToAdministrator)
            {
                recipients.AddRange(EmailHelper.SplitRecipients(administratorEmails));
            }

            // Blank entries from splitting are dropped; duplicates are kept, so an address in both
            // lists appears twice. Additional addresses come before administrator addresses.
            return recipients.Where(recipient => recipient.IsNotBlank()).ToList();
        }

        /// <summary>
        /// Creates the email notifier.
        /// </summary>
        /// <param name="recipients">The recipients.</param>
        /// <returns>The email notifier.</returns>
        private ReactiveTestNotifier CreateReactiveTestEmailNotifier(IList<string> recipients)
        {
            // A new email notifier is built per call so each aggregator keeps its own recipient
            // list; the wrapper writes the email event type after sending.
            return new ReactiveTestNotifier(_componentLogger, _emailEventType, new EmailNotifier(_emailFactory, _emailSender, _emailTemplate, recipients));
        }
    }
}
