/*
 * Decorates a settings transport so that every successful write raises the updated event for
 * exactly the written type, while reads pass straight through. Subscriptions are kept in this
 * instance's own SubsetUpdatingNotifier, so only writes made through this object reach them.
 */
using System;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Configuration.Transport
{
	/// <summary>
	/// Способ подписки в АРМе1.1 - ручной.
	/// </summary>
	public sealed class TransportSubsetUpdatingNotifier : ISubsetUpdatesEventSource, ISettingsTransport
	{
		public TransportSubsetUpdatingNotifier(ISettingsTransport settingsTransport)
		{
			_settingsTransport = settingsTransport;
		}


		public ISubsetUpdatingSubscription SubscribeToSubsetUpdatedEvent(Type subsetType, Action subsetUpdatedEventHandler)
		{
			return _subsetUpdatingNotifier.SubscribeToSubsetUpdatedEvent(subsetType, subsetUpdatedEventHandler);
		}

		public ISubsetUpdatingSubscription SubscribeToSubsetUpdatingEvent(Type subsetType, Action<object> subsetUpdatingEventHandler)
		{
			return _subsetUpdatingNotifier.SubscribeToSubsetUpdatingEvent(subsetType, subsetUpdatingEventHandler);
		}

		public String GetSerializedSettings(Type settingsType)
		{
			return _settingsTransport.GetSerializedSettings(settingsType);
		}

		public void SetSerializedSettings(Type settingsType, String serializedSettings)
		{
			_settingsTransport.SetSerializedSettings(settingsType, serializedSettings);

			// Runs only after the inner write has returned. If handlers fail, the caller gets an
			// AggregateException although the settings were already written.
			_subsetUpdatingNotifier.RaiseSubsetUpdatedEvent(type => type == settingsType);
		}

		private readonly SubsetUpdatingNotifier _subsetUpdatingNotifier = new SubsetUpdatingNotifier();

		private readonly ISettingsTransport _settingsTransport;
	}
}
