/*
 * Checks the notifier that reports cloud state changes, which acts only with a fully functional
 * licence and a cloud type other than Off. A limited-state report counts only when it differs from
 * the flag in the notified-state subset; that flag is then updated and saved through the
 * configuration manager. A segment change counts only when the user is to be told. A counted
 * change is logged as an event and e-mailed to the administrator only when error notifications go
 * to the administrator. An identical segment message is held back within the cooldown, measured by
 * the injected clock.
 */
using System;
using System.Collections.Generic;
using Common.Cytazo;
using Common.Emailing;
using Common.Logging;
using Configuration.SecurityForExchange.Cytazo;
using Configuration.SecurityForExchange.Licensing;
using Configuration.SecurityForExchange.Notifications;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The Cytazo state change notification: the administrator is e-mailed and the event logged when the cloud enters
    /// or leaves its limited state (only on a change from the state last notified, which is stored) or when the client's
    /// segment changes and the user is to be told; nothing while the licence is not fully functional or the cloud is
    /// off; the same message once within the cooldown.
    /// </summary>
    public sealed class CytazoStateChangeNotificationTests
    {
        /// <summary>
        /// Passed to the notifier as the window in which a repeated message is held back.
        /// </summary>
        private static readonly TimeSpan Cooldown = TimeSpan.FromHours(1);

        /// <summary>
        /// A fixed clock that the tests move forward by hand to step across the cooldown.
        /// </summary>
        private readonly FixedClock _clock = new FixedClock(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc));
        private readonly EmailSender _emails = new EmailSender();
        private readonly Logger _logger = new Logger();
        /// <summary>
        /// The stored notified state. The notifier reads it through _manager and updates it in
        /// place, and the tests inspect it directly.
        /// </summary>
        private readonly NotificatedState _state = new NotificatedState();
        private readonly Manager _manager;
        private readonly ErrorsNotifications _errorsNotifications = new ErrorsNotifications { DoSendToAdministrator = true };
        private readonly CloudSettings _cloud = new CloudSettings { CytazoCloudType = CytazoCloudType.PrivateMode };
        private readonly LicensingStatus _licensing = new LicensingStatus { FunctionalityLevel = FunctionalityLevel.FullFunctionality };
        private readonly CytazoStateChangeNotifier _notifier;

        public CytazoStateChangeNotificationTests()
        {
            _manager = new Manager(_state);
            // Each test gets a new notifier with no earlier messages, the stored flag false, a
            // full licence and the cloud in private mode.
            _notifier = new CytazoStateChangeNotifier(new Strings(), _emails, _logger, _clock, Cooldown, _manager)
            {
                EmailSendingSettings = new EmailSending { AdministratorEmailAddress = "admin@example.com" },
                NotificationListSubset = new NotificationList { ErrorsNotificationsSettings = _errorsNotifications },
                CytazoCloudSettingsSubset = _cloud,
                LicensingStatusSubset = _licensing,
                CytazoNotificatedStateSubset = _state,
            };
        }

        [Fact]
        public void EnteringAndLeavingTheLimitedStateNotifiesOnlyOnAChangeFromTheStoredState()
        {
            // false matches the stored flag, so this is no change: no mail and no save.
            _notifier.CytazoLimitedStateChanged("Antispam", false);
            Assert.Empty(_emails.Sent);
            Assert.Empty(_manager.Saved);

            // Subject and body are the resource names themselves, since Strings returns names
            // unchanged. The flag becomes true and is saved once.
            _notifier.CytazoLimitedStateChanged("Antispam", true);
            var mail = Assert.Single(_emails.Sent);
            Assert.Equal("Cytazo_LimitedStateNotificationSubject", mail.Subject);
            Assert.Equal("Cytazo_LimitedStateNotificationBody", mail.Body);
            Assert.Equal(new[] { "admin@example.com" }, mail.ToRecipients);
            Assert.True(_state.IsCytazoInLimitedState);
            Assert.Single(_manager.Saved);
            Assert.Equal(CytazoStateChangedEvent.CytazoIsInLimitedState, Assert.Single(_logger.Events).Item2);

            // The flag is shared by all components. Another component reporting the same state is
            // no change, so there is no second mail.
            _notifier.CytazoLimitedStateChanged("Antivirus", true);
            Assert.Single(_emails.Sent);

            // This is a different message at the same clock time, so the cooldown does not hold it
            // back. The flag returns to false and the normal-state event is logged.
            _notifier.CytazoLimitedStateChanged("Antispam", false);
            Assert.Equal(2, _emails.Sent.Count);
            Assert.Equal("Cytazo_LimitedStateOverNotificationBody", _emails.Sent[1].Body);
            Assert.False(_state.IsCytazoInLimitedState);
            Assert.Equal(CytazoStateChangedEvent.CytazoIsInNormalState, _logger.Events[1].Item2);
        }

        [Theory]
        [InlineData(FunctionalityLevel.FunctionWithoutUpdates, CytazoCloudType.PrivateMode)]
        [InlineData(FunctionalityLevel.FullFunctionality, CytazoCloudType.Off)]
        public void NothingIsNotifiedOrStoredUntilTheLicenceIsFullyFunctionalAndTheCloudOn(FunctionalityLevel level, CytazoCloudType cloudType)
        {
            _licensing.FunctionalityLevel = level;
            _cloud.CytazoCloudType = cloudType;

            // Both calls are dropped: nothing is mailed, logged or stored.
            _notifier.CytazoLimitedStateChanged("Antispam", true);
            _notifier.CytazoSegmentStateChanged("Antispam", "old", "new", true);

            Assert.Empty(_emails.Sent);
            Assert.Empty(_logger.Events);
            Assert.False(_state.IsCytazoInLimitedState);

            _licensing.FunctionalityLevel = FunctionalityLevel.FullFunctionality;
            _cloud.CytazoCloudType = CytazoCloudType.PrivateMode;
            // This one is notified, which shows the suppressed call above did not store true;
            // otherwise it would now count as no change.
            _notifier.CytazoLimitedStateChanged("Antispam", true);

            Assert.Single(_emails.Sent);
            Assert.True(_state.IsCytazoInLimitedState);
        }

        [Fact]
        public void ASegmentChangeIsNotifiedWhenTheUserIsToBeToldAndTheSameMessageOnceWithinTheCooldown()
        {
            // The last argument false means the user is not to be told, so nothing is sent.
            _notifier.CytazoSegmentStateChanged("Antispam", "old", "new", false);
            Assert.Empty(_emails.Sent);

            _notifier.CytazoSegmentStateChanged("Antispam", "old", "new", true);
            var mail = Assert.Single(_emails.Sent);
            Assert.Equal("Cytazo_SegmentChangedNotificationSubject", mail.Subject);
            // The stub body has placeholders appended. The result shows the new segment fills {0}
            // and the old one {1}.
            Assert.Equal("Cytazo_SegmentChangedNotificationBody new old", mail.Body);
            Assert.Equal(CytazoStateChangedEvent.CytazoSegmentChanged, Assert.Single(_logger.Events).Item2);

            // Now 59 minutes after the first mail. Another component with the same segments yields
            // the same text, since the component name does not appear in it, so the mail is held
            // back.
            _clock.Now += Cooldown - TimeSpan.FromMinutes(1);
            _notifier.CytazoSegmentStateChanged("Antivirus", "old", "new", true);
            Assert.Single(_emails.Sent);

            // Different segments give a different text, so it is sent within the cooldown.
            _notifier.CytazoSegmentStateChanged("Antivirus", "new", "other", true);
            Assert.Equal(2, _emails.Sent.Count);

            // Now 61 minutes after the first mail, and it is sent again. The window counts from
            // the mail sent, not from the repeat held back at 59 minutes.
            _clock.Now += TimeSpan.FromMinutes(2);
            _notifier.CytazoSegmentStateChanged("Antispam", "old", "new", true);
            Assert.Equal(3, _emails.Sent.Count);
        }

        [Fact]
        public void TheAdministratorIsEmailedOnlyWhenErrorsNotificationsGoToHimButTheEventIsLoggedAlways()
        {
            // Only the administrator flag is turned off; the licence and cloud still allow
            // notification.
            _errorsNotifications.DoSendToAdministrator = false;

            _notifier.CytazoSegmentStateChanged("Antispam", "old", "new", true);

            Assert.Empty(_emails.Sent);
            var logged = Assert.Single(_logger.Events);
            // The logged text is the subject and the body joined by a colon and a space.
            Assert.Equal("Cytazo_SegmentChangedNotificationSubject: Cytazo_SegmentChangedNotificationBody new old", logged.Item1);
        }

        private sealed class EmailSender : IAsyncEmailSender
        {
            public List<IEmailMessageWithHeaders> Sent { get; } = new List<IEmailMessageWithHeaders>();

            public void AsyncSendEmail(IEmailMessageWithHeaders message) => Sent.Add(message);
        }

        private sealed class Logger : IComponentLogger<CytazoStateChangedEvent>
        {
            public List<Tuple<string, CytazoStateChangedEvent>> Events { get; } = new List<Tuple<string, CytazoStateChangedEvent>>();

            /// <summary>
            /// Records the message with its event type; the severity overload below ignores its
            /// input.
            /// </summary>
            public void Write(string eventMessage, CytazoStateChangedEvent eventType) => Events.Add(Tuple.Create(eventMessage, eventType));

            public void Write(EventSeverity severity, string eventMessage)
            {
            }
        }

        private sealed class Manager : IConfigurationManager
        {
            private readonly NotificatedState _state;

            public Manager(NotificatedState state)
            {
                _state = state;
            }

            public List<object> Saved { get; } = new List<object>();

            /// <summary>
            /// Fails the test if the notifier loads any subset other than the notified state. It
            /// always returns the shared _state object.
            /// </summary>
            public object Load(Type subsetInterface)
            {
                Assert.Equal(typeof(ICytazoNotificatedStateSubset), subsetInterface);
                return _state;
            }

            /// <summary>
            /// Records each saved subset so a test can count the saves.
            /// </summary>
            public void Save(object subset) => Saved.Add(subset);
        }

        private sealed class Strings : IResourceProvider
        {
            /// <summary>
            /// Returns each name unchanged, except that the segment body gets two placeholders so
            /// the formatted arguments show in the text.
            /// </summary>
            public string GetString(string name) => name == "Cytazo_SegmentChangedNotificationBody" ? name + " {0} {1}" : name;
        }

        private sealed class NotificatedState : ICytazoNotificatedStateSubset
        {
            public bool IsCytazoInLimitedState { get; set; }
        }

        private sealed class CloudSettings : ICytazoCloudSettingsSubset4
        {
            public CytazoCloudType CytazoCloudType { get; set; }

            public System.Collections.Generic.IList<byte> KsncliPrivateDat { get; set; }

            public System.Collections.Generic.IList<byte> KcPrivateXms { get; set; }

            public System.Collections.Generic.IList<byte> KhPrivateXms { get; set; }
        }

        private sealed class LicensingStatus : ILicensingStatusSubset
        {
            public FunctionalityLevel FunctionalityLevel { get; set; }
        }

        private sealed class EmailSending : IEmailSendingSettingsSubset
        {
            public string AdministratorEmailAddress { get; set; }
        }

        private sealed class ErrorsNotifications : ICommonSystemEventsNotificationsSettings
        {
            public bool DoSendToAdministrator { get; set; }
            public bool DoSaveToEventLog { get; set; }
            public bool DoSendToAdditionalAddresses { get; set; }
            public string AdditionalAddresses { get; set; }
        }

        /// <summary>
        /// The tests set only ErrorsNotificationsSettings; the administrator flag reaches the
        /// notifier through it.
        /// </summary>
        private sealed class NotificationList : INotificationListSubset3
        {
            public bool SendNotificationsToInternalUsersOnly { get; set; }
            public IProcessedEmailNotificationSettings InfectedEmailNotificationSettings { get; set; }
            public IProcessedEmailNotificationSettings CorruptedEmailNotificationSettings { get; set; }
            public IProcessedEmailNotificationSettings ProtectedEmailNotificationSettings { get; set; }
            public IProcessedEmailNotificationSettings AttachmentFilteringEmailNotificationSettings { get; set; }
            public ICommonSystemEventsNotificationsSettings ErrorsNotificationsSettings { get; set; }
            public ILicenseNotificationsSettings LicenseNotificationsSettings { get; set; }
            public ISystemEventsNotificationsSettings BasesNotificationsSettings { get; set; }
        }
    }
}
