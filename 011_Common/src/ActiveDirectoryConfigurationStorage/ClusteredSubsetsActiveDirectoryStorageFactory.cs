/*
 * Factory that builds Active Directory cluster storages for settings subsets that the subset
 * description provider marks as clustered.
 */
using System;
using Common.ActiveDirectory;
using Common.Configuration.BigListStorage;
using Common.Configuration.SubsetsInformation;

namespace Common.ActiveDirectoryConfigurationStorage
{
    public sealed class ClusteredSubsetsActiveDirectoryStorageFactory : ActiveDirectoryStorageFactoryBase
    {
        public ClusteredSubsetsActiveDirectoryStorageFactory(ActiveDirectoryConfigurationStorageFactoryParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// The subset description is looked up through the provider's indexer by settings type.
        /// </summary>
        public override bool CanHandleSubsetType(Type settingsType)
        {
            return Parameters.SubsetDescriptionProvider[settingsType].IsClusteredSubset();
        }

        /// <summary>
        /// Each storage gets its own ClusterSubsetPermissionsSetter, built from the shared user
        /// access provider and directory entry access setter.
        /// </summary>
        protected override IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType)
        {
            return
                new ActiveDirectoryClusterConfigurationStorage(
                    new ClusterSubsetPermissionsSetter(
                        Parameters.CommonActiveDirectoryStorageParameters.SubsetUserAccessProvider, Parameters.CommonActiveDirectoryStorageParameters.DirectoryEntryUserAccessSetter),
                    Parameters.CommonActiveDirectoryStorageParameters,
                    CreateConfigurationStorageParameters(settingsType));
        }
    }
}
