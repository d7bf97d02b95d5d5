/*
 * Decides whether a subset may be overridden from a file: a type qualifies only when it carries
 * none of the registry-stored, explicitly stored or SQL-stored DLP traits.
 * OverriddenFileStorageFactory uses this as its first check.
 */
using System;
using Common.Configuration.SubsetsInformation;
using Common.Configuration.SubsetsInformation.Traits;
using Enterprise.Configuration.SubsetTraits;

namespace Common.Configuration {
	public static class StorageFactoryHelper {
        public static bool IsSubsetOverridable(this ISubsetDescriptionProvider subsetDescriptionProvider, Type settingsType) {
            return !subsetDescriptionProvider.SubsetHasTrait<RegistryStoredSubsetTrait>(settingsType)
                && !subsetDescriptionProvider.SubsetHasTrait<ExplicitlyStoredSubsetTrait>(settingsType)
                && !subsetDescriptionProvider.SubsetHasTrait<SqlStoredDlpSubsetTrait>(settingsType);
        }
    }
}
