namespace Common
{
    using System;

    using Enterprise.Common;

    /// <summary>
    /// Various useful constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Default VSAPI version on server.
        /// </summary>
        public const uint DefaultVsapiVersion = 1;

        /// <summary>
        /// Identifier of the application used by the Licensing.
        /// </summary>
        public const int ApplicationIdentifier = 1168;

        /// <summary>
        /// Names of antispam updated components.
        /// </summary>
        public static readonly string[] AntispamUpdatedComponents = new[]
        {
            "Core",
            "BLST2",
            "KAS5",
            "Updater",
            "CYTAZO",
            "RENVILIA",
            "APU",
            "WMUF",
            "OSSL"
        };

        /// <summary>
        /// Names of antivirus updated componenets.
        /// </summary>
        public static readonly string[] AntivirusUpdatedComponents = new[]
        {
            "Core",
            "BLST2",
            "KDB",
            "Updater",
            "EMU",
            "CYTAZO",
            "RENVILIA",
            "DLP",
            "UDS",
            "OSSL"
        };

        /// <summary>
        /// A name of a product that is shown in a list of running applications in Update Monitor.
        /// </summary>
        public static readonly string UpdaterApplicationName = "RENVILIA " + Enterprise.Common.Helpers.AssemblyHelper.GetProductVersion();

        /// <summary>
        /// The current product version.
        /// </summary>
        public static readonly Version CurrentProductVersion = new Version(Enterprise.Common.Helpers.AssemblyHelper.GetProductVersion());

        /// <summary>
        /// The product version which was previous to current: the previous minor version, or for an x.0 version the previous major one.
        /// </summary>
        public static readonly Version PreviousProductVersion = CurrentProductVersion.Minor > 0
            ? new Version(CurrentProductVersion.Major, CurrentProductVersion.Minor - 1)
            : new Version(CurrentProductVersion.Major - 1, 0);

        /// <summary>
        /// The WCF service prefix built from the major and minor parts of the current product version.
        /// </summary>
        public static readonly string CurrentVersionWcfServicePrefix = "RENVILIA " + new Version(CurrentProductVersion.Major, CurrentProductVersion.Minor);
    }
}
