namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Finds the partitions of the forest the computer belongs to.
    /// </summary>
    public interface IActiveDirectoryPartitionResolver
    {
        /// <summary>
        /// Gets the distinguished name of the Services container of the configuration partition,
        /// for example "CN=Services,CN=Configuration,DC=corp,DC=com"; empty when Active Directory
        /// is not available.
        /// </summary>
        string ServicesPartition { get; }

        /// <summary>
        /// Gets a value indicating whether the directory answers and has a configuration
        /// partition.
        /// </summary>
        bool IsActiveDirectoryAvailable { get; }
    }
}
