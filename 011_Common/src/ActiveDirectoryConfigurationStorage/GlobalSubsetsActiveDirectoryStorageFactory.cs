/*
 * Factory for settings types that carry the global subset trait. CanHandleSubsetType answers from
 * the subset description. For such a type, CreateSubsetStorageCore returns a
 * GlobalSubsetsActiveDirectoryStorage built from the shared common parameters and configuration
 * parameters made for that settings type.
 */
using System;
using Enterprise.Configuration.Storage;
using Common.Configuration.SubsetsInformation.Traits;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class GlobalSubsetsActiveDirectoryStorageFactory :
		ActiveDirectoryStorageFactoryBase,
		IGlobalSubsetsActiveDirectoryStorageFactory
	{
		[Log(AttributeExclude = true)]
		public GlobalSubsetsActiveDirectoryStorageFactory(ActiveDirectoryConfigurationStorageFactoryParameters parameters)
			: base(parameters)
		{
		}

		public override bool CanHandleSubsetType(Type settingsType)
		{
			return Parameters.SubsetDescriptionProvider[settingsType].HasTrait<GlobalSubsetTrait>();
		}

		protected override IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType)
		{
			return new GlobalSubsetsActiveDirectoryStorage(Parameters.CommonActiveDirectoryStorageParameters, CreateConfigurationStorageParameters(settingsType));
		}
	}
}
