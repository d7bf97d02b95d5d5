using System;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Makes the parameters of the storage of each subset type from what the storages share.
	/// </summary>
	public sealed class SerializableConfigurationStorageParametersFactory
	{
		private readonly SerializableConfigurationStorageFactoryParameters _parameters;

		public SerializableConfigurationStorageParametersFactory(SerializableConfigurationStorageFactoryParameters parameters)
		{
			_parameters = parameters;
		}

		public SerializableConfigurationStorageParameters CreateParameters(Type settingsType)
		{
			return new SerializableConfigurationStorageParameters(
				settingsType,
				_parameters.SubsetSerializerProvider.CreateSubsetSerializer(settingsType),
				_parameters.CodecProvider.GetCodec(settingsType),
				_parameters.Logger);
		}
	}
}
