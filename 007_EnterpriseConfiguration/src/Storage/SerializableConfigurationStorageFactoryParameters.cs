using Enterprise.Configuration.Logging;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// What the factories of storages that keep serialized subsets share: the serializer, the codecs and the logger.
	/// </summary>
	public sealed class SerializableConfigurationStorageFactoryParameters
	{
		public SerializableConfigurationStorageFactoryParameters(IXmlSubsetSerializerProvider subsetSerializerProvider, CryptographyCodecProvider codecProvider, ConfigurationLogger logger)
		{
			SubsetSerializerProvider = subsetSerializerProvider;
			CodecProvider = codecProvider;
			Logger = logger;
		}

		public IXmlSubsetSerializerProvider SubsetSerializerProvider { get; private set; }

		public CryptographyCodecProvider CodecProvider { get; private set; }

		public ConfigurationLogger Logger { get; private set; }
	}
}
