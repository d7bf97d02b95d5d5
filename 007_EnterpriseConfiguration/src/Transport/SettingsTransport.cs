/*
 * Converts between settings objects and their XML text. Reading loads the current object for a
 * type and serializes it; writing deserializes the text as that type and saves the result. The
 * loader, serializer provider and configuration manager are injected and used in that order on
 * each path.
 */
using System;
using Enterprise.Configuration.Storage;

namespace Enterprise.Configuration.Transport
{
	public sealed class SettingsTransport : ISettingsTransport
	{
		public SettingsTransport(IConfigurationLoader configurationLoader, IConfigurationManager configurationSaver, IXmlSubsetSerializerProvider xmlSubsetSerializerProvider)
		{
			_configurationLoader = configurationLoader;
			_configurationSaver = configurationSaver;
			_xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
		}


		public String GetSerializedSettings(Type settingsType)
		{
			var settingsObject = _configurationLoader.Load(settingsType);

			return _xmlSubsetSerializerProvider.SerializeSubset(settingsObject);
		}

		public void SetSerializedSettings(Type settingsType, String serializedSettings)
		{
			// The type is passed so the deserializer knows what to build from the text.
			var deserializedSettings = _xmlSubsetSerializerProvider.DeserializeSubset(settingsType, serializedSettings);
			
			_configurationSaver.Save(deserializedSettings);
		}

		private readonly IConfigurationLoader _configurationLoader;
		private readonly IXmlSubsetSerializerProvider _xmlSubsetSerializerProvider;
		private readonly IConfigurationManager _configurationSaver;
	}
}
