namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Event ids for all the component's events.
    /// </summary>
    public enum ActiveDirectoryStorageLoggerEvents
    {
        /// <summary>
        /// An indicator that the stored configuration has become corrupted.
        /// </summary>
        ConfigurationCorrupted,

        /// <summary>
        /// An indicator that an Active Directory error was encountered.
        /// </summary>
        ActiveDirectoryError
    }
}
