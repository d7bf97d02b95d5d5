/*
 * Turns cloud state changes reported by components into administrator notifications. Each change
 * is logged verbosely and filtered by licensing and cloud mode before a message is built. The
 * message is checked against recently sent messages, then emailed when administrator notifications
 * are enabled and written to the event log. A limited-state change is reported only when it
 * differs from the persisted last-notified state, which is updated at that point. A segment change
 * is reported when the caller asks for it. The settings subset properties are read inside the
 * callbacks, so they must be assigned before either callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.Cytazo;
using Configuration.SecurityForExchange.Licensing;
using Configuration.SecurityForExchange.Notifications;

using Common.Emailing;
using Common.Logging;

using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.Cytazo;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Mailing;
using Enterprise.Configuration;
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Common.Cytazo
{
	public class CytazoStateChangeNotifier : ICytazoStateChangeNotifier
	{
		private readonly IResourceProvider _resourceProvider;

		private readonly IAsyncEmailSender _emailSender;

		private readonly IComponentLogger<CytazoStateChangedEvent> _logger;

		private readonly ICurrentTimeProvider _currentTimeProvider;

		/// <summary>
		/// Window in which a message with the same subject and body is suppressed; it is also the
		/// age past which stored messages are dropped.
		/// </summary>
		private readonly TimeSpan _messagesCooldownInterval;

		private readonly IConfigurationManager _configurationManager;

		public IEmailSendingSettingsSubset EmailSendingSettings { get; set; }

		public INotificationListSubset3 NotificationListSubset { get; set; }

		public ICytazoCloudSettingsSubset4 CytazoCloudSettingsSubset { get; set; }

		public ILicensingStatusSubset LicensingStatusSubset { get; set; }

		public ICytazoNotificatedStateSubset CytazoNotificatedStateSubset { get; set; }

		public CytazoStateChangeNotifier(
			IResourceProvider resourceProvider,
			IAsyncEmailSender emailSender,
			IComponentLogger<CytazoStateChangedEvent> logger,
			ICurrentTimeProvider currentTimeProvider,
			TimeSpan messagesCooldownInterval,
			IConfigurationManager configurationManager)
		{
			_resourceProvider = resourceProvider;
			_emailSender = emailSender;
			_logger = logger;
			_currentTimeProvider = currentTimeProvider;
			_messagesCooldownInterval = messagesCooldownInterval;
			_configurationManager = configurationManager;
		}

		public void CytazoLimitedStateChanged(string component, bool isInLimitedState)
		{
			_logger.WriteVerbose($"{nameof(CytazoLimitedStateChanged)} - {nameof(component)}: {component}; {nameof(isInLimitedState)}: {isInLimitedState}");

			// IsNotificationPossible runs first, so the persisted state stays unchanged while
			// notifications are impossible, and the next possible call compares against the older
			// value.
			if (IsNotificationPossible() && NeedToNotifyAboutLimitedState(isInLimitedState))
			{
				ProcessMessage(
					new Message(
						_resourceProvider.GetString_Cytazo_LimitedStateNotificationSubject(),
						isInLimitedState ? _resourceProvider.GetString_Cytazo_LimitedStateNotificationBody() : _resourceProvider.GetString_Cytazo_LimitedStateOverNotificationBody(),
						_currentTimeProvider.GetCurrentUtcTime(),
						isInLimitedState ? CytazoStateChangedEvent.CytazoIsInLimitedState : CytazoStateChangedEvent.CytazoIsInNormalState));
			}
		}

		public void CytazoSegmentStateChanged(string component, string oldSegmentName, string newSegmentName, bool needToNotifyUser)
		{
			_logger.WriteVerbose($"{nameof(CytazoSegmentStateChanged)} - {nameof(component)}: {component}; {nameof(oldSegmentName)}: {oldSegmentName}; {nameof(newSegmentName)}: {newSegmentName}; {nameof(needToNotifyUser)}: {needToNotifyUser}");

			if (needToNotifyUser && IsNotificationPossible())
			{
				ProcessMessage(
					new Message(
						_resourceProvider.GetString_Cytazo_SegmentChangedNotificationSubject(),
						_resourceProvider.GetString_Cytazo_SegmentChangedNotificationBody(newSegmentName, oldSegmentName),
						_currentTimeProvider.GetCurrentUtcTime(),
						CytazoStateChangedEvent.CytazoSegmentChanged));
			}
		}

		private bool NeedToNotifyAboutLimitedState(bool isInLimitedState)
		{
			// The persisted flag is written before the message is sent, so a message the cooldown
			// later suppresses still counts as notified.
			if (CytazoNotificatedStateSubset.IsCytazoInLimitedState != isInLimitedState)
			{
				_configurationManager.Modify<ICytazoNotificatedStateSubset>(subset =>
				{
					subset.IsCytazoInLimitedState = isInLimitedState;
				});

				return true;
			}

			return false;
		}

		private void ProcessMessage(Message message)
		{
			// The check and the add share one lock, so two identical messages cannot both pass the
			// cooldown check; sending happens outside the lock.
			lock (_syncObject)
			{
				if (IsSameMessageSentDuringCooldownInterval(message))
				{
					return;
				}

				_messages.Add(message);
			}

			Notify(message);

			lock (_syncObject)
			{
				TrimOldMessages();
			}
		}

		private bool IsSameMessageSentDuringCooldownInterval(Message messageToProcess)
		{
			var now = _currentTimeProvider.GetCurrentUtcTime();

			// Example with a one-hour cooldown: a message stored at 10:00 blocks an identical one
			// at 10:30 but not one at 11:05, when the difference is no longer under the interval.
			return _messages.Any(message => message.Subject == messageToProcess.Subject &&
											message.Body == messageToProcess.Body &&
											now - message.ReceivedAtUtc < _messagesCooldownInterval);
		}

		private void Notify(Message message)
		{
			if (NotificationListSubset.ErrorsNotificationsSettings.DoSendToAdministrator)
			{
				var emailMessage = new EmailMessage
				{
					BodyType = EmailMessageBodyType.Text,
					Subject = message.Subject,
					Body = message.Body,
				};

				emailMessage.ToRecipients.Add(EmailSendingSettings.AdministratorEmailAddress);

				_emailSender.AsyncSendEmail(emailMessage);
			}

			// Logged with the message's event whether or not an email was sent.
			_logger.Write(message.Subject + ": " + message.Body, message.RelatedEvent);
		}

		private void TrimOldMessages()
		{
			var now = _currentTimeProvider.GetCurrentUtcTime();

			// Uses a strict greater-than, so a message exactly one cooldown old is kept until the
			// next trim, even though it no longer suppresses duplicates.
			var outdatedMessages = _messages.Where(message => now - message.ReceivedAtUtc > _messagesCooldownInterval).ToArray();

			outdatedMessages.ForEach(message => _messages.Remove(message));
		}

		private bool IsNotificationPossible()
		{
			return LicensingStatusSubset.FunctionalityLevel == FunctionalityLevel.FullFunctionality && CytazoCloudSettingsSubset.CytazoCloudType != CytazoCloudType.Off;
		}

		private class Message
		{
			public Message(string subject, string body, DateTime receivedAtUtc, CytazoStateChangedEvent relatedEvent)
			{
				Subject = subject;
				Body = body;
				ReceivedAtUtc = receivedAtUtc;
				RelatedEvent = relatedEvent;
			}

			public string Subject { get; }

			public string Body { get; }

			public DateTime ReceivedAtUtc { get; }

			public CytazoStateChangedEvent RelatedEvent { get; }
		}

		/// <summary>
		/// Holds the sent messages still inside the cooldown window; this class changes it only
		/// under _syncObject.
		/// </summary>
		private readonly SynchronizedCollection<Message> _messages = new SynchronizedCollection<Message>();

		private readonly object _syncObject = new object();
	}
}
