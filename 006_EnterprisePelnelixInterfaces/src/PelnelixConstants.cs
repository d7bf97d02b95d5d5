namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Defines constants used in various part of PELNELIX components and modules.
    /// </summary>
    public static class PelnelixConstants
    {
        /// <summary>
        /// Defines path to storage of antivirus files.
        /// </summary>
        public const string AntivirusStoragePathVariable = "%KLAVA_STORAGE_PATH%";

        /// <summary>
        /// Define name of storage of antivirus files.
        /// </summary>
        public const string AntivirusStorageFolder = "KLAVA";
    }
}
