using System;
using Enterprise.Configuration.Storage;

namespace Common.Configuration
{
	/// <summary>
	/// Keeps each subset type in its file of one folder (<see cref="FileConfigurationStorage"/>). It takes any type:
	/// the resolver chooses the subsets that go there.
	/// </summary>
	public sealed class FileStorageFactory : IFileStorageFactory
	{
		private readonly string _storagePath;
		private readonly SerializableConfigurationStorageParametersFactory _parametersFactory;

		public FileStorageFactory(string storagePath, SerializableConfigurationStorageFactoryParameters parameters)
		{
			_storagePath = storagePath;
			_parametersFactory = new SerializableConfigurationStorageParametersFactory(parameters);
		}

		public ISubsetStorage CreateSubsetStorage(Type settingsType)
		{
			return new FileConfigurationStorage(_storagePath, _parametersFactory.CreateParameters(settingsType));
		}

		public bool CanHandleSubsetType(Type settingsType)
		{
			return true;
		}
	}
}
