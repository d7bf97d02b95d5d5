/*
 * Computes the product's container paths from two localized resource names and the Services
 * partition. ProductContainerPath formats the product object under the root container under the
 * partition. GetSubsetContainerPath combines that path with a subset's sub-path elements into a
 * ProductAdPath.
 */
using System;
using System.Linq;
using Common.ActiveDirectory;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using PostSharp.Patterns.Diagnostics;

namespace Common.ActiveDirectoryConfigurationStorage
{
	public sealed class WellKnownActiveDirectoryPathsProvider : IWellKnownActiveDirectoryPathsProvider
	{
		private readonly IResourceProvider _resourceProvider;
		private readonly IActiveDirectoryPartitionResolver _activeDirectoryPartitionResolver;

		[Log(AttributeExclude = true)]
		public WellKnownActiveDirectoryPathsProvider(IResourceProvider resourceProvider,
			IActiveDirectoryPartitionResolver activeDirectoryPartitionResolver)
		{
			_resourceProvider = resourceProvider;
			_activeDirectoryPartitionResolver = activeDirectoryPartitionResolver;
		}


		/// <summary>
		/// Recomputed on every read. With object name "X", container name "Y" and partition "P", it
		/// yields "CN=X,CN=Y,P".
		/// </summary>
		public string ProductContainerPath
		{
			get
			{
				// Builds the product path as the object name under the container name under the
				// services partition, the same nesting that
				// CreateProductContainerOnBehalfOfRenviliaWatchdogServiceGroup creates.
				return String.Format("CN={0},CN={1},{2}", _resourceProvider.GetString_Installer_RootActiveDirectoryObjectName(),
					_resourceProvider.GetString_Installer_RootActiveDirectoryContainerName(), _activeDirectoryPartitionResolver.ServicesPartition);
			}
		}

		public ProductAdPath GetSubsetContainerPath(System.Collections.Generic.IEnumerable<string> subsetContainerSubPathElements)
		{
			// The sequence is copied into an array once, keeping its order; for example,
			// SecurityOfficersStorage supplies the single element "RENVILIASecurityOfficers".
			return new ProductAdPath(ProductContainerPath, subsetContainerSubPathElements.ToArray());
		}
	}
}
