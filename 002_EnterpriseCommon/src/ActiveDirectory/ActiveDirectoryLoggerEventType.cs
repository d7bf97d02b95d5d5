namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// The events of the product's reads of Active Directory.
    /// </summary>
    public enum ActiveDirectoryLoggerEventType
    {
        ConfigurationError,
        DeploymentConfigurationError,
        GroupWasNotFound
    }
}
