/*
 * Contracts that create the product container in Active Directory for a user or for a domain's
 * Exchange servers group, and that open or create subset containers by name.
 */
using ClusterAwareness.ActiveDirectoryServices;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public interface IRenviliaActiveDirectotyProductContainerManager
	{
		void CreateProductContainerOnBehalfOfUser( string userName, string domain );

		void CreateProductContainerOnBehalfOfExchangeServersGroup( string domain );
	}

	public interface IRenviliaActiveDirectotySubsetContainerManager
	{
		IActiveDirectoryObject OpenOrCreateSubsetContainer( string subsetContainerName );
	}
}
