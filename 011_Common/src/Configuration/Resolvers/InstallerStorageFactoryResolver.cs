/*
 * Picks a subset's storage factory during installation. It first applies the shared global rules
 * in the base resolver and, only when those decline, runs its own trait checks in a fixed order.
 * The first matching check wins, so the order decides which factory a subset with several traits
 * gets. Clustered subsets go to the directory-backed factory when the cluster status provider
 * reports a clustered deployment, and to file storage otherwise.
 */
using ClusterAwareness.Interfaces;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;

namespace Common.Configuration.Resolvers
{
   public sealed class InstallerStorageFactoryResolver : SubsetStorageFactoryGlobalResolver
   {
       /// <summary>
       /// Queried each time a clustered subset reaches the cluster check, with no caching, so every
       /// resolution sees the provider's current answer.
       /// </summary>
       private readonly IExchangeClusterStatusProvider _exchangeClusterStatusProvider;
       private readonly ISubsetStorageFactory _activeDirectoryConfigurationStorageFactory;
       private readonly ISubsetStorageFactory _sqlStoredDlpSubsetStorageFactory;
       private readonly ISubsetStorageFactory _registryStoredSubsetStorageFactory;

       public InstallerStorageFactoryResolver(ISubsetDescriptionProvider subsetDescriptionProvider,
           IComponentLogger logger, 
           SubsetStorageFactoryGlobalResolverArguments parameters,
           IExchangeClusterStatusProvider exchangeClusterStatusProvider,
           ISubsetStorageFactory activeDirectoryConfigurationStorageFactory,
           ISubsetStorageFactory sqlStoredDlpSubsetStorageFactory,
           ISubsetStorageFactory registryStoredSubsetStorageFactory) :
           base(subsetDescriptionProvider, logger, parameters)
       {
           _exchangeClusterStatusProvider = exchangeClusterStatusProvider;
           _activeDirectoryConfigurationStorageFactory = activeDirectoryConfigurationStorageFactory;
           _sqlStoredDlpSubsetStorageFactory = sqlStoredDlpSubsetStorageFactory;
           _registryStoredSubsetStorageFactory = registryStoredSubsetStorageFactory;
       }

       /// <summary>
       /// Example: a subset with both FileStoredSubsetTrait and RegistryStoredSubsetTrait that the
       /// base rules decline gets the file factory, because the file check comes first.
       /// </summary>
       protected override bool TryInternalResolve(SubsetDescription subsetDescription, [NullIsOk] out ISubsetTypeUnawareStorageFactory factory)
       {
           if (base.TryInternalResolve(subsetDescription, out factory))
           {
               return true;
           }

           // This comes before the cluster checks, so a file-stored subset that is also clustered
           // stays on file storage whatever the cluster state.
           if (subsetDescription.HasTrait<FileStoredSubsetTrait>())
           {
               factory = Parameters.FileStorageFactory;
               return true;
           }

           // The && short-circuits, so the cluster status is fetched only for clustered subsets.
           if (TraitsHelper.IsClusteredSubset(subsetDescription) && IsExchangeClustered())
           {
               factory = _activeDirectoryConfigurationStorageFactory;
               return true;
           }

           // Reached for a clustered subset only when the deployment is not clustered, because the
           // clustered case has already returned.
           if (TraitsHelper.IsClusteredSubset(subsetDescription))
           {
               factory = Parameters.FileStorageFactory;
               return true;
           }

           if (subsetDescription.HasTrait<SqlStoredDlpSubsetTrait>())
           {
               factory = _sqlStoredDlpSubsetStorageFactory;
               return true;
           }

           if (subsetDescription.HasTrait<RegistryStoredSubsetTrait>())
           {
               factory = _registryStoredSubsetStorageFactory;
               return true;
           }

           // A false result makes Resolve in the base class throw NotSupportedException for this
           // settings type.
           return false;
       }

       private bool IsExchangeClustered()
       {
           return _exchangeClusterStatusProvider.GetExchangeClusterStatus().ClusterType.IsClustered();
       }
   }
}
