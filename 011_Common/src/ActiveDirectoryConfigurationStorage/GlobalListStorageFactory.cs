/*
 * Builds Active Directory storage for settings types that carry the global list trait.
 * CreateSubsetStorageCore reads the list's item type from the settings type's IGlobalListSubset<>
 * generic argument and closes ActiveDirectoryGlobalListConfigurationStorage<,> over the settings
 * type and that item type. It then hands the storage a separate storage for the items, made by the
 * injected IdentifiableSubsetStorageFactory.
 */
using System;
using Common.Configuration;
using Enterprise.Common;
using Enterprise.Configuration.Storage;
using Configuration.SecurityForExchange.GlobalStorage;
using Common.Configuration.SubsetsInformation.Traits;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class GlobalListStorageFactory :
		ActiveDirectoryStorageFactoryBase,
		IGlobalListStorageFactory
	{
		private readonly IdentifiableSubsetStorageFactory _identifiableSubsetStorageFactory;

		[Log(AttributeExclude = true)]
		public GlobalListStorageFactory(ActiveDirectoryConfigurationStorageFactoryParameters parameters, IdentifiableSubsetStorageFactory identifiableSubsetStorageFactory)
			: base(parameters)
		{
			_identifiableSubsetStorageFactory = identifiableSubsetStorageFactory;
		}

		public override bool CanHandleSubsetType(Type settingsType)
		{
			return Parameters.SubsetDescriptionProvider[settingsType].HasTrait<GlobalListSubsetTrait>();
		}

		protected override IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType)
		{
			Type itemType = GenericSubsetTypeHelper.GetGenericSubsetArgument(settingsType, typeof(IGlobalListSubset<>));

			Type storageType = typeof(ActiveDirectoryGlobalListConfigurationStorage<,>).MakeGenericType(settingsType, itemType);
			// Activator.CreateInstance picks the constructor matching these four arguments at run
			// time, so a changed constructor signature fails only when this line runs. The
			// configuration parameters are built for the item type, not the settings type.
			object storageAsObject = Activator.CreateInstance(storageType, Parameters.CommonActiveDirectoryStorageParameters, CreateConfigurationStorageParameters(itemType), Parameters.SubsetTypeManager, _identifiableSubsetStorageFactory.CreateSubsetStorage(itemType));

			return (IActiveDirectorySubsetStorage)storageAsObject;
		}
	}
}
