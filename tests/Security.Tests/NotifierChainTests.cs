/*
 * Builds notifier chains through NotifierFactory with recording fakes, then checks their order,
 * recipients and recorded events. Every fake that holds the shared _calls list appends its own
 * name when invoked ("product", "eventlog", "mail"), so the list shows the order of deliveries
 * across notifiers. The transformer wraps each template in brackets, which shows which template
 * string reached which output. The component logger keeps only the NotificationEvents value of
 * each typed write, and that is how the tests see that a delivery recorded its event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Notifications;
using Enterprise.Common.Logging;
using Enterprise.Common.Mailing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Notifications;
using Enterprise.Notifications.Notifiers;
using Enterprise.Notifications.Transformation;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The notifier chain of system events: product log first, then the event log and e-mail as the settings ask, each
    /// delivery recorded as its event; the templated e-mail and event log entry.
    /// </summary>
    public sealed class NotifierChainTests
    {
        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();
        private readonly List<string> _calls = new List<string>();
        private readonly Transformer _transformer = new Transformer();
        private readonly Mails _mails = new Mails();
        private readonly ComponentLogger _componentLogger = new ComponentLogger();

        /// <summary>
        /// The fourth case mails with administrators off, because additional addresses are on and
        /// "extra@x" is given. The third case mails to "admin@x" alone.
        /// </summary>
        [Theory]
        [InlineData(false, false, false, new[] { "product" })]
        [InlineData(true, false, false, new[] { "product", "eventlog" })]
        [InlineData(false, true, false, new[] { "product", "mail" })]
        [InlineData(true, false, true, new[] { "product", "eventlog", "mail" })]
        public void TheProductLogIsAlwaysFirstAndTheEventLogAndMailFollowOnlyWhenAsked(bool toEventLog, bool toAdministrator, bool toAdditional, string[] expected)
        {
            var notifier = CreateFactory().CreateNotifier(Settings(toEventLog, toAdministrator, toAdditional, "extra@x"), "admin@x");

            notifier.Notify(new Values());

            Assert.Equal(expected, _calls);
        }

        [Fact]
        public void MailGoesToTheAdditionalAddressesThenTheAdministratorsWithBlankEntriesDroppedAsOneHtmlMessage()
        {
            // Addresses are split on ";", trimmed and stripped of blank entries. " extra1@x ;
            // ;extra2@x" gives extra1@x and extra2@x, and "admin@x;" gives admin@x. Additional
            // addresses come before the administrators, and all of them go into one message.
            var notifier = CreateFactory().CreateNotifier(Settings(false, true, true, " extra1@x ; ;extra2@x"), "admin@x;");

            notifier.Notify(new Values());

            var message = Assert.Single(_mails.Sent);
            Assert.Equal(new[] { "extra1@x", "extra2@x", "admin@x" }, message.ToRecipients);
            // The bracketed subject and body show that both templates went through the
            // transformer.
            Assert.Equal("[subject-template]", message.Subject);
            Assert.Equal("[body-template]", message.Body);
            Assert.Equal(EmailMessageBodyType.Html, message.BodyType);
        }

        [Fact]
        public void WithNoAddressLeftNoMailIsSentAndNoMailEventIsRecorded()
        {
            // After trimming, " ; " and " " leave no address, so no mail is sent. Only the event
            // log delivery records its event.
            var notifier = CreateFactory().CreateNotifier(Settings(true, true, true, " ; "), " ");

            notifier.Notify(new Values());

            Assert.Empty(_mails.Sent);
            Assert.Equal(new[] { NotificationEvents.EventWasWrittenToEventLog }, _componentLogger.Events.ToArray());
        }

        [Fact]
        public void EachDeliveryRecordsItsEventAfterItAndAFailedDeliveryRecordsNoneAndStopsTheChain()
        {
            var notifier = CreateFactory().CreateNotifier(Settings(true, true, false, null), "admin@x");
            notifier.Notify(new Values());
            // Each event is recorded after its delivery, so the events follow the delivery order:
            // event log, then mail.
            Assert.Equal(new[] { NotificationEvents.EventWasWrittenToEventLog, NotificationEvents.EmailWasSent }, _componentLogger.Events.ToArray());

            _componentLogger.Events.Clear();
            _calls.Clear();
            // The inner notifier throws before ReactiveTestNotifier can record its event, and the
            // exception leaves the aggregator before the "after" notifier runs.
            var failing = new NotifierAggregator(
                new ReactiveTestNotifier(_componentLogger, NotificationEvents.EventWasWrittenToEventLog, new Failing()),
                new Recording("after", _calls));

            Assert.Throws<InvalidOperationException>(() => failing.Notify(new Values()));
            Assert.Empty(_componentLogger.Events);
            Assert.Empty(_calls);
        }

        [Fact]
        public void TheAggregatorRefusesMissingNotifiersAndAMissingValueProvider()
        {
            // A null among the notifiers, a null params array and a null value provider all throw.
            // _calls staying empty shows that Notify throws before calling any notifier.
            Assert.ThrowsAny<Exception>(() => new NotifierAggregator(new Recording("a", _calls), null));
            Assert.ThrowsAny<Exception>(() => new NotifierAggregator(null));
            Assert.ThrowsAny<Exception>(() => new NotifierAggregator(new Recording("a", _calls)).Notify(null));
            Assert.Empty(_calls);
        }

        [Fact]
        public void TheEventLogEntryIsTheFilledTemplateWithTheFixedSeverityCategoryAndIdAndANegativeIdIsRefused()
        {
            var eventLog = new EventLog();
            new EventLogNotifier(_transformer, EventSeverity.Warning, "entry", eventLog, 7, "Licensing").Notify(new Values());

            // The message is the transformed template "[entry]", followed by the severity,
            // category and id given to the constructor, unchanged.
            Assert.Equal(new[] { "[entry]|Warning|Licensing|7" }, eventLog.Entries);
            // A negative event id is refused at construction.
            Assert.ThrowsAny<Exception>(() => new EventLogNotifier(_transformer, EventSeverity.Warning, "entry", eventLog, -1, "Licensing"));
        }

        /// <summary>
        /// The event log notifier writes through an EventLog that appends "eventlog" to _calls, and
        /// the product log is a Recording named "product". The subject and body templates differ,
        /// so the assertions can tell them apart.
        /// </summary>
        private NotifierFactory CreateFactory()
        {
            var eventLog = new EventLogNotifier(_transformer, EventSeverity.Information, "eventlog", new EventLog(_calls), 1, "category");
            var template = new EmailTemplate { SubjectTemplate = "subject-template", BodyTemplate = "body-template" };
            // Gives the mail fake the same list, so "mail" lands in order among the other calls.
            _mails.Calls = _calls;
            return new NotifierFactory(new TemplatedEmailFactory(_transformer), _mails, template, eventLog, new Recording("product", _calls),
                _componentLogger, NotificationEvents.EmailWasSent, NotificationEvents.EventWasWrittenToEventLog);
        }

        private ISystemEventsNotificationsSettings Settings(bool toEventLog, bool toAdministrator, bool toAdditional, string additional)
        {
            // The settings subset is created through the type manager, and the additional-address
            // string is stored raw, so the parsing under test happens in the chain.
            var settings = ((IObjectCreator)_typeManager).CreateObject<ISystemEventsNotificationsSettings>();
            settings.DoSaveToEventLog = toEventLog;
            settings.DoSendToAdministrator = toAdministrator;
            settings.DoSendToAdditionalAddresses = toAdditional;
            settings.AdditionalAddresses = additional;
            return settings;
        }

        /// <summary>
        /// Supplies no values: TryGetValue always fails. That is enough because the transformer
        /// below never reads the provider.
        /// </summary>
        private sealed class Values : IEntityValueProvider
        {
            public bool TryGetValue(string entityName, out string value)
            {
                value = null;
                return false;
            }
        }

        private sealed class Transformer : ITemplateTransformer
        {
            public string Transform(string template, IEntityValueProvider valueProvider) => "[" + template + "]";
        }

        private sealed class Recording : INotifier
        {
            private readonly string _name;
            private readonly List<string> _calls;

            public Recording(string name, List<string> calls)
            {
                _name = name;
                _calls = calls;
            }

            public void Notify(IEntityValueProvider valueProvider) => _calls.Add(_name);
        }

        private sealed class Failing : INotifier
        {
            public void Notify(IEntityValueProvider valueProvider) => throw new InvalidOperationException();
        }

        private sealed class Mails : IEmailSender
        {
            public List<IEmailMessage> Sent { get; } = new List<IEmailMessage>();

            public List<string> Calls { get; set; }

            public void SendEmail(IEmailMessage message)
            {
                Sent.Add(message);
                // Calls is null unless CreateFactory set it, so this fake also works outside a
                // chain.
                Calls?.Add("mail");
            }
        }

        private sealed class EventLog : IEventLogLogger
        {
            private readonly List<string> _calls;

            public EventLog(List<string> calls = null)
            {
                _calls = calls;
            }

            public List<string> Entries { get; } = new List<string>();

            public void Write(string message, EventSeverity severity, string category, int eventId)
            {
                Entries.Add(string.Join("|", message, severity, category, eventId));
                // Joins the four arguments with "|", for example "[entry]|Warning|Licensing|7".
                // The call is recorded only when a list was given.
                _calls?.Add("eventlog");
            }
        }

        private sealed class ComponentLogger : IComponentLogger<NotificationEvents>
        {
            public List<NotificationEvents> Events { get; } = new List<NotificationEvents>();

            /// <summary>
            /// Severity-only writes are ignored; only typed writes count as recorded events.
            /// </summary>
            public void Write(EventSeverity severity, string eventMessage)
            {
            }

            public void Write(string eventMessage, NotificationEvents eventType) => Events.Add(eventType);
        }
    }
}
