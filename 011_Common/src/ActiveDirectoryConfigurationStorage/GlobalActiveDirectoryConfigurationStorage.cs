/*
 * The base for global storages, which supplies a one-element container sub-path. With
 * ActiveDirectorySubsetContainersManager, that container is created directly below the product
 * container. Each subset path then becomes CN= and the subset name, followed by the container's
 * path.
 */
namespace Common.ActiveDirectoryConfigurationStorage
{
    public abstract class GlobalActiveDirectoryConfigurationStorage : ActiveDirectoryConfigurationStorageBase
  {
    protected GlobalActiveDirectoryConfigurationStorage
    (
      CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters,
      ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters
    )
      : base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
    {
    }

    /// <summary>
    /// Every global subset lives in the same single container named RENVILIAGlobal.
    /// </summary>
    protected override string[] GetSubsetContainerSubPathElements()
    {
      return new[] {"RENVILIAGlobal"};
    }
  }
}
