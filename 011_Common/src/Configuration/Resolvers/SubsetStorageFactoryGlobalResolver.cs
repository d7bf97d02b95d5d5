/*
 * Holds the storage-routing rules shared by resolvers that need global settings, taking every
 * factory and installation flag from the injected arguments object. Checks run in a fixed order
 * and the first match returns. On a stub installation, or when the directory is unavailable,
 * global, identifiable, security-officer and global-list subsets go to local files. Otherwise
 * those subsets reach the directory-backed factories further down. The installer resolver calls
 * this method first, and the profile console resolver calls it after its own handler. Each then
 * adds its own checks when this returns false.
 */
using System;

using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

using Common.Configuration.SubsetsInformation.Traits;

namespace Common.Configuration.Resolvers
{
    public abstract class SubsetStorageFactoryGlobalResolver : SubsetStorageFactoryResolverBase
    {
        protected SubsetStorageFactoryGlobalResolver(ISubsetDescriptionProvider subsetDescriptionProvider,
            IComponentLogger logger, SubsetStorageFactoryGlobalResolverArguments parameters)
            : base(subsetDescriptionProvider, logger)
        {
            // Set once here and only read afterwards by this class and its derived resolvers.
            Parameters = parameters;
        }

        protected SubsetStorageFactoryGlobalResolverArguments Parameters
        {
            get;
        }

        /// <summary>
        /// Example: a GlobalSubsetTrait subset on a stub installation returns the general file
        /// factory at the third check. On a non-stub installation with the directory available, it
        /// falls through to GlobalSubsetsActiveDirectoryStorageFactory.
        /// </summary>
        protected override bool TryInternalResolve(SubsetDescription subsetDescription, [NullIsOk] out ISubsetTypeUnawareStorageFactory factory)
        {
            factory = null;

            // Checked first, so a big-list subset gets its own factory whatever its other traits
            // or the installation state.
            if (subsetDescription.HasTrait<BigListSubsetTrait>())
            {
                factory = Parameters.BigListSubsetStorageFactory;
                return true;
            }

            // When local storage is forced, global-list subsets get the dedicated global-list file
            // factory rather than the general file factory.
            if (subsetDescription.HasTrait<GlobalListSubsetTrait>() && IsStubOrActiveDirectoryNotAvailable())
            {
                factory = Parameters.GlobalListFileStorageFactory;
                return true;
            }

            // This outer if has no braces and governs only the inner if-block that follows.
            if (IsStubOrActiveDirectoryNotAvailable())
                if (subsetDescription.HasTrait<GlobalSubsetTrait>() ||
                    subsetDescription.HasTrait<IdentifiableSubsetTrait>() ||
                    subsetDescription.HasTrait<SecurityOfficersSubsetTrait>())
                {
                    factory = Parameters.FileStorageFactory;
                    return true;
                }

            // All three conditions must hold. The && short-circuits, so the profile status is
            // fetched only for profile-stored subsets on a stub installation.
            if (subsetDescription.HasTrait<ProfileStoredSubsetTrait>() && Parameters.IsStubInstallation && IsProfileEnable())
            {
                factory = Parameters.OverriddenProfileStorageFactory;
                return true;
            }

            // On a stub installation, overridable subsets go to the general file factory before
            // any directory-backed rule below can apply.
            if (StorageFactoryHelper.IsSubsetOverridable(SubsetDescriptionProvider, subsetDescription.Type) &&
                Parameters.IsStubInstallation)
            {
                factory = Parameters.FileStorageFactory;
                return true;
            }

            // Checked ahead of the global, security-officer, profile and identifiable rules, so
            // the explicit factory wins over them.
            if (subsetDescription.HasTrait<ExplicitlyStoredSubsetTrait>())
            {
                factory = Parameters.ExplicitStorageFactory;
                return true;
            }

            if (subsetDescription.HasTrait<GlobalSubsetTrait>())
            {
                factory = Parameters.GlobalSubsetsActiveDirectoryStorageFactory;
                return true;
            }

            if (subsetDescription.HasTrait<SecurityOfficersSubsetTrait>())
            {
                factory = Parameters.SecurityOfficersStorageFactory;
                return true;
            }

            // If profiles are disabled, a profile-stored subset falls through to the global-list
            // and identifiable checks and returns false if it has neither.
            if (subsetDescription.HasTrait<ProfileStoredSubsetTrait>() && IsProfileEnable())
            {
                factory = Parameters.ProfileConfigurationStorageFactory;
                return true;
            }

            if (subsetDescription.HasTrait<GlobalListSubsetTrait>())
            {
                factory = Parameters.ActiveDirectoryGlobalListConfigurationStorageFactory;
                return true;
            }
            
            if (subsetDescription.HasTrait<IdentifiableSubsetTrait>())
            {
                factory = Parameters.ActiveDirectoryIdentifiableConfigurationStorageFactory;
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Returns OverriddenFileStorageFactory only when the subset type is overridable and the
        /// arguments mark it as overridden. Otherwise it returns false with a null factory.
        /// </summary>
        protected bool TryResolveOverriddenSubsetFactory(SubsetDescription subsetDescription,
            [NullIsOk] out ISubsetTypeUnawareStorageFactory subsetFactory)
        {
            subsetFactory = null;

            if (StorageFactoryHelper.IsSubsetOverridable(SubsetDescriptionProvider, subsetDescription.Type) && 
                Parameters.IsOverridden(subsetDescription.Type))
            {
                subsetFactory = Parameters.OverriddenFileStorageFactory;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the status provider again on every call. Nothing is cached here.
        /// </summary>
        private bool IsProfileEnable()
        {
            return Parameters.ProfileStatusProvider.GetServerProfileStatus().IsProfileEnabled;
        }

        /// <summary>
        /// True when the installation is a stub or the directory reports itself unavailable. Either
        /// condition forces directory-bound subsets to local files in the checks above.
        /// </summary>
        private bool IsStubOrActiveDirectoryNotAvailable()
        {
            return Parameters.IsStubInstallation ||
                !Parameters.ActiveDirectoryPathResolver.IsActiveDirectoryAvailable;
        }
    }
}
