/*
 * Interfaces for reading, writing and checking named byte-array subsets under an Active Directory
 * object path, with a factory that creates storage per base path.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
	public interface IActiveDirectoryNamedDataStorageFactory
	{
		IActiveDirectoryNamedDataStorage CreateActiveDirectoryNamedDataStorage( string baseObjectPath );
	}

	public interface IActiveDirectoryNamedDataStorage
	{
		bool HasSubset( string subsetName );

		byte[] GetSubsetData( string subsetName );

		void SetSubsetData( string subsetName, byte[] value );
	}
}
