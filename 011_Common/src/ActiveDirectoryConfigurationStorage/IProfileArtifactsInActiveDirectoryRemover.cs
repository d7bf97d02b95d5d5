/*
 * Contract for removing directory artifacts tied to a profile identified by name.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    public interface IProfileArtifactsInActiveDirectoryRemover
    {
        void RemoveProfileArtifacts(string profileName);
    }
}
