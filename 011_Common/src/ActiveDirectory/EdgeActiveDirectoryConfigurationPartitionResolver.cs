namespace Common.ActiveDirectory
{
    using Enterprise.Common;
    using Enterprise.Common.ActiveDirectory;

    /// <summary>
    /// Provides ability to resolve active directory configuration partition
    /// </summary>
    public sealed class EdgeActiveDirectoryConfigurationPartitionResolver : IActiveDirectoryConfigurationPartitionResolver
    {
        /// <summary>
        /// Configuration partition of active directory
        /// </summary>
        private readonly string _configurationPartition;

        /// <summary>
        /// Value indicating whether Active directory is available
        /// </summary>
        private readonly bool _isActiveDirectoryAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeActiveDirectoryConfigurationPartitionResolver"/> class.
        /// </summary>
        /// <param name="directoryEntryFactory">
        /// Factory used to create directory entries
        /// </param>
        public EdgeActiveDirectoryConfigurationPartitionResolver(IDirectoryEntryFactory directoryEntryFactory)
        {
            // Availability is checked once at construction; later loss or recovery of the
            // directory is not reflected.
            _isActiveDirectoryAvailable = DirectoryEntryExtensions.CheckConfigurationPartitionAvailability(directoryEntryFactory);
            // When unavailable the partition is empty, so callers must check
            // IsActiveDirectoryAvailable before building paths from it.
            _configurationPartition = IsActiveDirectoryAvailable ? DirectoryEntryExtensions.GetConfigurationPartition(directoryEntryFactory) : string.Empty;
        }

        /// <summary>
        /// Gets configuration partition of enterprise active directory
        /// </summary>
        public string ConfigurationPartition
        {
            get
            {
                return _configurationPartition;
            }
        }

        /// <summary>
        /// Gets a value indicating whether Active directory is available
        /// </summary>
        public bool IsActiveDirectoryAvailable
        {
            get
            {
                return _isActiveDirectoryAvailable;
            }
        }
    }
}
