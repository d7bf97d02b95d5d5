/*
 * Reports locations: one kvdb file, several esm files and an isys modules directory.
 */
namespace Enterprise.Common.OutprocInfrastructure
{
    public interface IInstalledModulePaths
    {
        string KvdbFilePath { get; }

        string[] EsmFilePaths { get; }

        string IsysModulesDirectoryPath { get; }
    }
}
