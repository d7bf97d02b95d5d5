/*
 * Creates storage for settings types that carry the identifiable subset trait. The storage is an
 * ActiveDirectoryIdentifiableConfigurationStorage given the shared parameters, configuration
 * parameters for that type, and the server identifier from the common parameters.
 * GlobalListStorageFactory uses it to store list item types.
 */
using System;
using Enterprise.Configuration.Storage;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class IdentifiableSubsetStorageFactory :
		ActiveDirectoryStorageFactoryBase,
		IActiveDirectoryIdentifiableConfigurationStorageFactory
	{
		[Log(AttributeExclude = true)]
		public IdentifiableSubsetStorageFactory(ActiveDirectoryConfigurationStorageFactoryParameters parameters)
			: base(parameters)
		{
		}

		public override bool CanHandleSubsetType(Type settingsType)
		{
			return Parameters.SubsetDescriptionProvider[settingsType].HasTrait<Common.Configuration.SubsetsInformation.Traits.IdentifiableSubsetTrait>();
		}

		protected override IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType)
		{
			return new ActiveDirectoryIdentifiableConfigurationStorage(Parameters.CommonActiveDirectoryStorageParameters, CreateConfigurationStorageParameters(settingsType), Parameters.CommonActiveDirectoryStorageParameters.ServerIdentifier);
		}
	}
}
