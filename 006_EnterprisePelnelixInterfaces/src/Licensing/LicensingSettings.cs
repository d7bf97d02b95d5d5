namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Represents settings used by licensing facade.
    /// </summary>
    public sealed class LicensingSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingSettings"/> class.
        /// </summary>
        /// <param name="klDskmRegistry">Daldario's permissions access rights database file content.</param>
        /// <param name="operDskmRegistry">Operator's permissions access rights database file content.</param>
        /// <param name="appInfoId">AppInfo Id.</param>
        public LicensingSettings(byte[] klDskmRegistry, byte[] operDskmRegistry, WellKnownAppInfoId appInfoId)
        {
            // Both arrays are kept by reference and not checked for null. appInfoId can hold any
            // int, not just the three named values. This class is not [Serializable].
            KlDskmRegistry = klDskmRegistry;
            OperDskmRegistry = operDskmRegistry;
            AppInfoId = appInfoId;
        }

        /// <summary>
        /// Daldario's permissions access rights database file content.
        /// </summary>
        public byte[] KlDskmRegistry { get; }

        /// <summary>
        /// Operator's permissions access rights database file content.
        /// </summary>
        public byte[] OperDskmRegistry { get; }

        /// <summary>
        /// AppInfo id
        /// </summary>
        public WellKnownAppInfoId AppInfoId { get; }
    }
}
