/*
 * Holds the inputs of one Active Directory storage, fixed at construction. The settings type
 * determines the subset name and the access rights. Every subset modifier the storage creates uses
 * the serializer.
 */
using System;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
  public sealed class ActiveDirectoryConfigurationStorageParameters
  {
    public ActiveDirectoryConfigurationStorageParameters(Type settingsType, ISubsetSerializer subsetSerializer)
    {
      this.settingsType = settingsType;
      this.subsetSerializer = subsetSerializer;
    }

    public Type SettingsType
    {
      get
      {
        return settingsType;
      }
    }

    public ISubsetSerializer SubsetSerializer
    {
      get
      {
        return subsetSerializer;
      }
    }

    private readonly Type settingsType;

    private readonly ISubsetSerializer subsetSerializer;

  }
}
