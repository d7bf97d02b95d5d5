namespace Common.ActiveDirectoryConfigurationStorage
{
    using System.Linq;

    using Enterprise.Common.ActiveDirectory;

    /// <summary>
    /// This class finds profile's sub tree or tree in Active Directory (AD) and removes it from AD.
    /// </summary>
    public sealed class ArtifactsInActiveDirectoryRemover : IProfileArtifactsInActiveDirectoryRemover
    {
        private readonly IWellKnownActiveDirectoryPathsProvider _wellKnownActiveDirectoryPathsProvider;
        private readonly IDirectoryEntryFactory _directoryEntryFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="ArtifactsInActiveDirectoryRemover"/> class.
        /// </summary>
        /// <param name="wellKnownActiveDirectoryPathsProvider">Well known Active Directory paths.</param>
        /// <param name="directoryEntryFactory">The factory object which creates <see cref="IDirectoryEntry"/> instances.</param>
 
        public ArtifactsInActiveDirectoryRemover(
            IWellKnownActiveDirectoryPathsProvider wellKnownActiveDirectoryPathsProvider,
            IDirectoryEntryFactory directoryEntryFactory)
        {
            _wellKnownActiveDirectoryPathsProvider = wellKnownActiveDirectoryPathsProvider;
            _directoryEntryFactory = directoryEntryFactory;
        }

        /// <summary>
        /// Remove profile artifacts from AD.
        /// </summary>
        /// <param name="profileName">Profile name.</param>
        public void RemoveProfileArtifacts(string profileName)
        {
            // Profiles sit under one container named by the fixed key "RENVILIAProfiles"; a profile is
            // a direct child of it.
            var renviliaProfilesPath = _wellKnownActiveDirectoryPathsProvider.GetSubsetContainerPath(new[] { "RENVILIAProfiles" });
            var profilesContainer = 
                _directoryEntryFactory.CreateDirectoryEntry(renviliaProfilesPath.Path.ToLdapPath());
            // A missing profile is not an error: nothing is removed and no exception is raised.
            var entryToFind = FindProfileSubsetsContainer(profileName, profilesContainer);
            if (entryToFind != null)
            {
                // Removal is recursive, so every subset entry beneath the profile's container goes
                // with it.
                profilesContainer.Children.RemoveRecursive(entryToFind);
            }
        }

        /// <summary>
        /// Finds profile's subset container.
        /// </summary>
        /// <param name="profileName">Profile Name.</param>
        /// <param name="profilesContainer"> Directory entry to find on.</param>
        /// <returns>Profile container if <paramref name="profileName"/> is found, otherwise <c>NULL</c>.</returns>
 
        private static IDirectoryEntry FindProfileSubsetsContainer(string profileName, IDirectoryEntry profilesContainer)
        {
            // Matches the child's relative name exactly, so the profile name must be given without
            // the "CN=" prefix. The comparison is case-sensitive, and only the first match is
            // taken if duplicates exist.
            return profilesContainer.Children.Items.FirstOrDefault(item => item.Name == "CN=" + profileName);
        }
    }
}
