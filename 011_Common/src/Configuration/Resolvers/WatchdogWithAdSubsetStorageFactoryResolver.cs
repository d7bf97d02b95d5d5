using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using ClusterAwareness.Interfaces;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.Storage;

namespace Common.Configuration.Resolvers
{
	/// <summary>This is Watchdog Subset Storage Factory Resolver implementation</summary>
	public sealed class WatchdogWithAdSubsetStorageFactoryResolver : SubsetStorageFactoryGlobalResolver
	{
		private readonly IExchangeClusterStatusProvider _exchangeClusterStatusProvider;
		private readonly ActiveDirectoryConfigurationStorage.IActiveDirectoryStorageFactory _activeDirectoryConfigurationStorageFactory;
		private readonly IRegistryStorageFactory _registryStorageFactory;
		private readonly ISubsetStorageFactory _sqlStoredDlpSubsetStorageFactory;

		/// <summary>Initializes the Subset Storage Factory Resolver for Watchdog With AD</summary>
		/// <param name="subsetDescriptionProvider">Used to determine type of subset storage</param>
		/// <param name="logger">Logger</param>
		/// <param name="exchangeClusterStatusProvider">Used to determine if current instance is exchage cluster node</param>
		/// <param name="activeDirectoryConfigurationStorageFactory">Factory for creating AD subset storages</param>
		/// <param name="registryStorageFactory">Storage factory for registry-stored subset storages</param>
		/// <param name="globalResolverParameters">Common parameters used by global resolver. Some of them are needed by this resolver too and passed through to it.</param>
		/// <param name="sqlStoredDlpSubsetStorageFactory">Storage factory for sql-stored dlp-specific subsets</param>
		public WatchdogWithAdSubsetStorageFactoryResolver(ISubsetDescriptionProvider subsetDescriptionProvider,
			IComponentLogger logger,
			IExchangeClusterStatusProvider exchangeClusterStatusProvider,
			ActiveDirectoryConfigurationStorage.IActiveDirectoryStorageFactory activeDirectoryConfigurationStorageFactory,
			IRegistryStorageFactory registryStorageFactory,
			SubsetStorageFactoryGlobalResolverArguments globalResolverParameters,
			ISubsetStorageFactory sqlStoredDlpSubsetStorageFactory)
			: base(subsetDescriptionProvider, logger, globalResolverParameters)
		{
			_exchangeClusterStatusProvider = exchangeClusterStatusProvider;
			_activeDirectoryConfigurationStorageFactory = activeDirectoryConfigurationStorageFactory;
			_registryStorageFactory = registryStorageFactory;
			_sqlStoredDlpSubsetStorageFactory = sqlStoredDlpSubsetStorageFactory;
		}

		///<inheritdoc cref="SubsetStorageFactoryResolverBase.TryInternalResolve"/>
		protected override bool TryInternalResolve(SubsetDescription subsetDescription, [NullIsOk] out ISubsetTypeUnawareStorageFactory factory)
		{
			// Overrides for the current profile are checked first, so an overridden subset
			// bypasses the registry, cluster and file rules below.
			if (TryResolveOverriddenSubsetFactory(subsetDescription, out factory))
				return true;

			// Registry-stored subsets are taken before the global resolver, so that resolver never
			// sees them.
			if (subsetDescription.HasTrait<RegistryStoredSubsetTrait>())
			{
				factory = _registryStorageFactory;
				return true;
			}

			// The global resolver runs before the cluster, file and SQL checks, so any subset it
			// accepts never reaches those rules.
			if (base.TryInternalResolve(subsetDescription, out factory))
				return true;

			// Clustered subsets go to AD only when the Exchange server is actually clustered, so
			// every cluster node shares one copy.
			if (TraitsHelper.IsClusteredSubset(subsetDescription) && IsExchangeClustered())
			{
				factory = _activeDirectoryConfigurationStorageFactory;
				return true;
			}

			// A clustered subset on a standalone server falls back to local file storage; this
			// must stay after the AD check above.
			if (TraitsHelper.IsClusteredSubset(subsetDescription))
			{
				factory = Parameters.FileStorageFactory;
				return true;
			}

			if (subsetDescription.HasTrait<FileStoredSubsetTrait>())
			{
				factory = Parameters.FileStorageFactory;
				return true;
			}

			// SQL storage is tried only after every other rule, so a DLP subset that also carries
			// a file or cluster trait is stored by those rules instead.
			if (subsetDescription.HasTrait<SqlStoredDlpSubsetTrait>())
			{
				factory = _sqlStoredDlpSubsetStorageFactory;
				return true;
			}

			// False leaves the subset unresolved here, unlike the edge resolver, which always
			// returns a factory.
			return false;
		}

		private bool IsExchangeClustered()
		{
			// Queried on each call, so a change in cluster status affects later resolutions
			// without rebuilding the resolver.
			return _exchangeClusterStatusProvider.GetExchangeClusterStatus().ClusterType.IsClustered();
		}
	}
}
