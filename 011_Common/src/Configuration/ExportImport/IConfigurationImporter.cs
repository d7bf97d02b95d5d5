namespace Common.Configuration.ExportImport
{
    /// <summary>
    /// Imports subsets from specified string content
    /// </summary>
    public interface IConfigurationImporter
    {
        /// <summary>
        /// Imports all subsets from the specified content
        /// </summary>
        void ImportConfiguration(string exportedSubsetsContent);
    }
}
