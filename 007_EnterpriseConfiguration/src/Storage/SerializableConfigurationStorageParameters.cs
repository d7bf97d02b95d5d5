using System;
using Enterprise.Configuration.Cryptography;
using Enterprise.Configuration.Logging;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// What a storage of serialized subsets of one type uses: the type, its serializer and codec, and the logger.
	/// </summary>
	public sealed class SerializableConfigurationStorageParameters
	{
		public SerializableConfigurationStorageParameters(Type settingsType, ISubsetSerializer subsetSerializer, ICodec codec, ConfigurationLogger logger)
		{
			SettingsType = settingsType;
			SubsetSerializer = subsetSerializer;
			Codec = codec;
			Logger = logger;
		}

		public Type SettingsType { get; private set; }

		public ISubsetSerializer SubsetSerializer { get; private set; }

		public ICodec Codec { get; private set; }

		public ConfigurationLogger Logger { get; private set; }
	}
}
