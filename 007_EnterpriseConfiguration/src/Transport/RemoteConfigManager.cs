using System;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.UpdateNotifications;

namespace Enterprise.Configuration.Transport
{
	/// <summary>
	/// Loads and saves subsets through another process's settings service, as the XML text that
	/// <see cref="SettingsTransport"/> reads and writes on the other side.
	/// </summary>
	public sealed class RemoteConfigManager : IConfigurationManager
	{
		public RemoteConfigManager(ISettingsService settingsService, IXmlSubsetSerializerProvider xmlSubsetSerializerProvider, ISubsetUpdatedEventRaiser subsetUpdatedEventRaiser, ISubsetTypeManager subsetTypeManager)
		{
			_settingsTransport = new SettingsServiceToTransportAdapter(settingsService);
			_xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
			_subsetUpdatedEventRaiser = subsetUpdatedEventRaiser;
			_subsetTypeManager = subsetTypeManager;
		}


		public Object Load(Type subsetInterface)
		{
			var serializedSubset = _settingsTransport.GetSerializedSettings(subsetInterface);

			return _xmlSubsetSerializerProvider.DeserializeSubset(subsetInterface, serializedSubset);
		}

		/// <summary>
		/// The subset goes by the interface it implements; the updated event follows a completed save.
		/// </summary>
		public void Save(Object subset)
		{
			var subsetInterface = _subsetTypeManager.GetImplementedInterface(subset.GetType());

			_settingsTransport.SetSerializedSettings(subsetInterface, _xmlSubsetSerializerProvider.SerializeSubset(subset));

			_subsetUpdatedEventRaiser.RaiseSubsetUpdatedEvent(subsetInterface);
		}

		private readonly ISettingsTransport _settingsTransport;
		private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
		private readonly ISubsetUpdatedEventRaiser _subsetUpdatedEventRaiser;
		private readonly ISubsetTypeManager _subsetTypeManager;
	}
}
