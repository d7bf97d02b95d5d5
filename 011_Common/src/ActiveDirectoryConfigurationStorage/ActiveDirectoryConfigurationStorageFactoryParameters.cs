/*
 * Bundles the dependencies a storage factory needs into one object that does not change after
 * construction: serialization, lookup of subset types and descriptions, the shared directory
 * parameters and a subsets cache. Each value is set once and exposed through a read-only property.
 * Nothing is validated, so a null argument is stored as is and surfaces only when a consumer uses
 * that property.
 */
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.SubsetTraits;

namespace Common.ActiveDirectoryConfigurationStorage
{
  public sealed class ActiveDirectoryConfigurationStorageFactoryParameters
  {
    /// <summary>
    /// No member changes after construction, so one instance can be passed to any number of
    /// storages.
    /// </summary>
    public ActiveDirectoryConfigurationStorageFactoryParameters
    (
      IXmlSubsetSerializerProvider xmlSubsetSerializerProvider,
      ISubsetTypeManager subsetTypeManager,
      ISubsetDescriptionProvider subsetDescriptionProvider,
      CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters,
      IActiveDirectorySubsetsCache activeDirectorySubsetsCache
    )
    {
      this.xmlSubsetSerializerProvider = xmlSubsetSerializerProvider;
      this.subsetTypeManager = subsetTypeManager;
      this.subsetDescriptionProvider = subsetDescriptionProvider;
      this.commonActiveDirectoryStorageParameters = commonActiveDirectoryStorageParameters;
      this.activeDirectorySubsetsCache = activeDirectorySubsetsCache;
    }

    public IXmlSubsetSerializerProvider XmlSubsetSerializerProvider
    {
      get
      {
        return xmlSubsetSerializerProvider;
      }
    }

    public ISubsetTypeManager SubsetTypeManager
    {
      get
      {
        return subsetTypeManager;
      }
    }

    public ISubsetDescriptionProvider SubsetDescriptionProvider
    {
      get
      {
        return subsetDescriptionProvider;
      }
    }

    public CommonActiveDirectoryStorageParameters CommonActiveDirectoryStorageParameters
    {
      get
      {
        return commonActiveDirectoryStorageParameters;
      }
    }

    public IActiveDirectorySubsetsCache ActiveDirectorySubsetsCache
    {
      get
      {
        return activeDirectorySubsetsCache;
      }
    }

    private readonly IXmlSubsetSerializerProvider xmlSubsetSerializerProvider;

    private readonly ISubsetTypeManager subsetTypeManager;

    private readonly ISubsetDescriptionProvider subsetDescriptionProvider;

    private readonly CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters;

    private readonly IActiveDirectorySubsetsCache activeDirectorySubsetsCache;

  }
}
