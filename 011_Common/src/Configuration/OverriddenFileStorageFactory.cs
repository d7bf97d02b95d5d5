/*
 * Serves subsets from an "override" subfolder of the configuration directory. A type is handled
 * only when its traits allow overriding and its file exists there, and the storages it returns
 * ignore saves.
 */
using System.IO;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;
using System;

namespace Common.Configuration
{
    public sealed class OverriddenFileStorageFactory : IOverriddenFileStorageFactory
    {
		private readonly SerializableConfigurationStorageParametersFactory _internalParametersFactory;
        private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
        private readonly string _storagePath;

        public OverriddenFileStorageFactory(string storagePath, SerializableConfigurationStorageFactoryParameters parameters, ISubsetDescriptionProvider subsetDescriptionProvider) {
            _subsetDescriptionProvider = subsetDescriptionProvider;
            // For a directory configDir the storage path becomes Path.Combine(configDir,
            // "override"). Both the existence check and every storage use this path.
            _storagePath = GetOverriddenStoragePath(storagePath);
            _internalParametersFactory = new SerializableConfigurationStorageParametersFactory(parameters);
        }

        public ISubsetStorage CreateSubsetStorage(Type settingsType)
        {
            return new OverriddenFileConfigurationStorage(_storagePath, _internalParametersFactory.CreateParameters(settingsType));
        }

        public bool CanHandleSubsetType(Type settingsType)
        {
            return _subsetDescriptionProvider.IsSubsetOverridable(settingsType) && IsSubsetOverridden(settingsType);
        }

        private static string GetOverriddenStoragePath(string configurationDirectory) {
			return Path.Combine(configurationDirectory, "override");
        }

        public bool IsSubsetOverridden(Type settingsType)
        {
            // The file is checked on each call, so a file added or removed later changes the
            // answer for later calls without rebuilding the factory.
            return File.Exists(SettingsFileStorageHelper.GetConfigurationFileName(settingsType, _storagePath));
        }
    }
}
