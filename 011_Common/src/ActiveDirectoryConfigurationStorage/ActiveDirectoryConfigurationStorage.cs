using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Persistence;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Active directory configuration storage which keeps subsets under the container of the current server.
	/// </summary>
	public sealed class ActiveDirectoryConfigurationStorage : ActiveDirectoryConfigurationStorageBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveDirectoryConfigurationStorage"/> class.
		/// </summary>
		/// <param name="commonActiveDirectoryStorageParameters"> Common Active directory functionality params </param>
		/// <param name="activeDirectoryConfigurationStorageParameters"> Active directory functionality params </param>
		public ActiveDirectoryConfigurationStorage(
			CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters,
			ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters)
			: base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
		{
		}

		/// <summary>
		/// <see cref="ActiveDirectoryConfigurationStorageBase.GetSubsetContainerSubPathElements"/>
		/// </summary>
		protected override string[] GetSubsetContainerSubPathElements()
		{
		    // A single path element, the current server's identifier, so each server keeps its
		    // subsets in its own container.
		    return new[] { CommonActiveDirectoryStorageParameters.ExchangeServerIdentityProvider.ServerIdentifier };
		}
	}
}
