/*
 * Creates storages that load and save a subset under HKEY_LOCAL_MACHINE, at the key path given by
 * the subset's RegistryStoredSubsetTrait, with one registry value per property, named after the
 * property.
 */
using System;
using System.Linq;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration
{
	/// <summary>
	/// Keeps the subsets marked with <see cref="RegistryStoredSubsetTrait"/> in the local machine's registry, under the
	/// trait's path: a value a property, named as the property.
	/// </summary>
	public sealed class RegistryStorageFactory : IRegistryStorageFactory
	{
		private readonly ISubsetDescriptionProvider _subsetDescriptionProvider;
		private readonly ISubsetTypeManager _subsetTypeManager;

		public RegistryStorageFactory(ISubsetDescriptionProvider subsetDescriptionProvider, ISubsetTypeManager subsetTypeManager)
		{
			_subsetDescriptionProvider = subsetDescriptionProvider;
			_subsetTypeManager = subsetTypeManager;
		}

		public ISubsetStorage CreateSubsetStorage(Type settingsType)
		{
			// Single throws unless the subset's description carries exactly one such trait,
			// whereas CanHandleSubsetType only checks that one is present.
			var registryPath = _subsetDescriptionProvider[settingsType].Traits.OfType<RegistryStoredSubsetTrait>().Single().RegistryPath;
			return new RegistryConfigurationStorage(settingsType, registryPath, _subsetTypeManager);
		}

		public bool CanHandleSubsetType(Type settingsType)
		{
			return _subsetDescriptionProvider[settingsType].HasTrait<RegistryStoredSubsetTrait>();
		}

		private sealed class RegistryConfigurationStorage : ISubsetStorage
		{
			private readonly string _registryPath;
			private readonly ISubsetTypeManager _subsetTypeManager;

			public RegistryConfigurationStorage(Type settingsType, string registryPath, ISubsetTypeManager subsetTypeManager)
			{
				SettingsType = settingsType;
				_registryPath = registryPath;
				_subsetTypeManager = subsetTypeManager;
			}

			public Type SettingsType { get; }

			/// <summary>
			/// A missing key holds no subset; a property whose value is missing keeps its default.
			/// </summary>
			public SubsetLoadingResult Load()
			{
				using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_registryPath))
				{
					if (key == null)
					{
						return SubsetLoadingResult.SubsetIsUnavailable;
					}

					var subset = _subsetTypeManager.CreateObject(SettingsType);
					// GetProperties on a subset interface lists only the properties it declares
					// itself, not those of the interfaces it inherits; the same holds in Save.
					foreach (var property in SettingsType.GetProperties())
					{
						var value = key.GetValue(property.Name);
						if (value != null)
						{
							// ChangeType turns the stored value into the property type, so a
							// stored DWORD 1 becomes true for a bool property.
							property.SetValue(subset, Convert.ChangeType(value, property.PropertyType));
						}
					}

					return new SubsetLoadingResult(subset);
				}
			}

			public void Save(object settings)
			{
				// CreateSubKey opens the key for writing and creates any missing part of the path.
				using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(_registryPath))
				{
					foreach (var property in SettingsType.GetProperties())
					{
						var value = property.GetValue(settings);
						// The registry has no boolean kind, so true and false are written as the
						// integers 1 and 0, and other values go to SetValue unchanged.
						key.SetValue(property.Name, value is bool ? Convert.ToInt32(value) : value);
					}
				}
			}
		}
	}
}
