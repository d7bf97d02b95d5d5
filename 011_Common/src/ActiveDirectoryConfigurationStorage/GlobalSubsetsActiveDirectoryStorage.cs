/*
 * Gives global subsets their own sealed storage type that adds no behaviour to
 * GlobalActiveDirectoryConfigurationStorage; its constructor only forwards both parameter objects
 * to the base.
 */
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class GlobalSubsetsActiveDirectoryStorage : GlobalActiveDirectoryConfigurationStorage
	{
		public GlobalSubsetsActiveDirectoryStorage(CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters, ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters)
			: base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
		{
		}
	}
}
