namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Represents settings used for activation.
    /// </summary>
    public sealed class ActivationSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivationSettings"/> class.
        /// </summary>
        /// <param name="activationServiceUrl">In case activation should be perfomed against the specific LA address</param>
        /// <param name="installationId">Installation ID (uniquely identifies single product's installation)</param>
        /// <param name="machineId">Machine ID(hardware Id)</param>
        /// <param name="productVersion">Product version</param>
        /// <param name="localizationId">Localization ID (upper case , L_locale hex number)</param>
        public ActivationSettings(string activationServiceUrl, System.Guid installationId, System.Guid machineId, string productVersion, string localizationId)
        {
            // Nothing is checked here: a null or empty URL, Guid.Empty IDs and a LocalizationId
            // that is not upper case are all accepted as given. Unlike most types here, this class
            // is not marked [Serializable], so it cannot go through binary serialization.
            ActivationServiceUrl = activationServiceUrl;
            InstallationId = installationId;
            MachineId = machineId;
            ProductVersion = productVersion;
            LocalizationId = localizationId;
        }

        /// <summary>
        /// In case activation should be perfomed against the specific LA address
        /// </summary>
        public string ActivationServiceUrl { get; }

        /// <summary>
        /// Installation ID (uniquely identifies single product's installation)
        /// </summary>
        public System.Guid InstallationId { get; }

        /// <summary>
        /// Machine ID(hardware Id)
        /// </summary>
        public System.Guid MachineId { get; }

        /// <summary>
        /// Product version
        /// </summary>
        public string ProductVersion { get; }

        /// <summary>
        /// Localization ID (upper case , L_locale hex number)
        /// </summary>
        public string LocalizationId { get; }
    }
}
