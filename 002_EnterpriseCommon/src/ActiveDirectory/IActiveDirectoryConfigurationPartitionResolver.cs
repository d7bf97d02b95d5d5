namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Resolves the configuration partition of Active Directory.
    /// </summary>
    public interface IActiveDirectoryConfigurationPartitionResolver
    {
        /// <summary>
        /// Gets the distinguished name of the configuration partition; empty when the directory is not available.
        /// </summary>
        string ConfigurationPartition { get; }

        /// <summary>
        /// Gets a value indicating whether Active Directory is available.
        /// </summary>
        bool IsActiveDirectoryAvailable { get; }
    }
}
