using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
	/// <summary>
	/// Storage for the security officers settings, kept in the "RENVILIASecurityOfficers" sub-container.
	/// </summary>
	public sealed class SecurityOfficersStorage : ActiveDirectoryConfigurationStorageBase
	{
		public SecurityOfficersStorage(CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters, ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters)
			: base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
		{
		}

		protected override void EnsureSubsetContainerExists()
		{
			// Security Officers container is situated within the Services partition, and thus is created during product installation.
		}

		/// <summary>
		/// This name must match the container that RenviliaActiveDirectoryContainerManager creates under
		/// the product container.
		/// </summary>
		protected override string[] GetSubsetContainerSubPathElements()
		{
			return new[] { "RENVILIASecurityOfficers" };
		}
	}
}
