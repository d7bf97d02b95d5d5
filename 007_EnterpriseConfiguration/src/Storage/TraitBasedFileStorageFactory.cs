using System;
using Enterprise.Configuration.SubsetTraits;

namespace Enterprise.Configuration.Storage
{
	/// <summary>
	/// Makes the storages of the subsets whose traits say that they are stored in files, the files in one folder.
	/// </summary>
	public sealed class TraitBasedFileStorageFactory : ISubsetStorageFactory
	{
		private readonly string _storagePath;
		private readonly SerializableConfigurationStorageParametersFactory _parametersFactory;
		private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;

		public TraitBasedFileStorageFactory(string storagePath, SerializableConfigurationStorageFactoryParameters parameters, ISubsetDescriptionProvider subsetDescriptionProvider)
		{
			_storagePath = storagePath;
			_parametersFactory = new SerializableConfigurationStorageParametersFactory(parameters);
			_subsetDescriptionProvider = subsetDescriptionProvider;
		}

		public ISubsetStorage CreateSubsetStorage(Type settingsType)
		{
			return new FileConfigurationStorage(_storagePath, _parametersFactory.CreateParameters(settingsType));
		}

		public bool CanHandleSubsetType(Type settingsType)
		{
			return _subsetDescriptionProvider[settingsType].HasTrait<FileStoredSubsetTrait>();
		}
	}
}
