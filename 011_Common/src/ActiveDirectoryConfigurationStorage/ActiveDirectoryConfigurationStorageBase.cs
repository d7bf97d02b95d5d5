/*
 * Stores one configuration subset as an Active Directory object and reads it back. Save and Load
 * both find the object through GetSubsetPath, which joins the subset name with a container path
 * that subclasses define through GetSubsetContainerSubPathElements. Save opens or creates the
 * object, lets a subset modifier write the subset into it and then commits. Creating the object
 * first makes sure the container chain exists and sets access rights on the new object. Load goes
 * through OpenSubsetDirectoryEntry, which returns SubsetIsUnavailable instead of throwing when the
 * object is absent or a COM call fails.
 */
using System;
using System.DirectoryServices.ActiveDirectory;
using Common.ActiveDirectoryProviders;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Configuration;
using Enterprise.Configuration.Storage;

namespace Common.ActiveDirectoryConfigurationStorage
{
  public abstract class ActiveDirectoryConfigurationStorageBase : IActiveDirectorySubsetStorage, ISubsetStorage
  {
    protected ActiveDirectoryConfigurationStorageBase(CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters, ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters)
    {
      CommonActiveDirectoryStorageParameters = commonActiveDirectoryStorageParameters;
      ActiveDirectoryConfigurationStorageParameters = activeDirectoryConfigurationStorageParameters;
    }

    public Type SettingsType
    {
      get
      {
        return ActiveDirectoryConfigurationStorageParameters.SettingsType;
      }
    }

    public virtual string SubsetPath
    {
      get
      {
        return GetSubsetPath();
      }
    }

    /// <summary>
    /// The modifier only changes the entry in memory, and CommitChanges writes it. When
    /// GetOrCreateSubsetDirectoryEntry has just added a new child, that commit is also what creates
    /// the object.
    /// </summary>
    public virtual void Save(object subset)
    {
      using (IDirectoryEntry subsetDirectoryEntry = GetOrCreateSubsetDirectoryEntry())
      {
        CreateActiveDirectorySubsetModifier().Save(subsetDirectoryEntry, subset);
        subsetDirectoryEntry.CommitChanges();
      }
    }
    
    /// <summary>
    /// Only ActiveDirectoryObjectNotFoundException is translated, into a ConfigurationException
    /// whose localized message names the object. Every other exception is logged as critical and
    /// rethrown unchanged. An absent subset entry is not an error here, since LoadCore returns
    /// SubsetIsUnavailable for it.
    /// </summary>
    public SubsetLoadingResult Load()
    {
      try
      {
        return LoadCore();
      }
      catch (ActiveDirectoryObjectNotFoundException exc)
      {
        CommonActiveDirectoryStorageParameters.Logger.Write(EventSeverity.Error, exc.ToString());

        throw new ConfigurationException(CommonActiveDirectoryStorageParameters.ResourceProvider.GetString_Configuration_ActiveDirectoryObjectNotFound(exc.Name), exc);
      }
      catch (Exception exc)
      {
        CommonActiveDirectoryStorageParameters.Logger.Write(EventSeverity.Critical, exc.ToString());

        throw;
      }
    }

    protected ActiveDirectoryConfigurationStorageParameters ActiveDirectoryConfigurationStorageParameters { get; private set; }

    protected CommonActiveDirectoryStorageParameters CommonActiveDirectoryStorageParameters { get; private set; }

    protected virtual IActiveDirectorySubsetModifier CreateActiveDirectorySubsetModifier()
    {
      return new ActiveDirectorySubsetModifier(ActiveDirectoryConfigurationStorageParameters.SubsetSerializer);
    }

    protected abstract string[] GetSubsetContainerSubPathElements();

    /// <summary>
    /// Prefixes the container path with the subset name. For example, the name Settings and the
    /// container path CN=X,DC=d give CN=Settings,CN=X,DC=d. Callers convert the result with
    /// ToLdapPath before opening it.
    /// </summary>
    protected string GetSubsetPath()
    {
      var path = CommonActiveDirectoryStorageParameters.WellKnownActiveDirectoryPathsProvider.GetSubsetContainerPath(GetSubsetContainerSubPathElements()).Path;

      return string.Format("CN={0},{1}", GetSubsetName(), path);
    }

    /// <summary> Если контейнера в серверной части AD не существует, создать его. </summary>
    protected virtual void EnsureSubsetContainerExists()
    {
      GetOrCreateSubsetContainerPath();
    }

    /// <summary>
    /// The entry is disposed as soon as the callback returns, so the callback must extract what it
    /// needs rather than return the entry. A missing entry and a COMException from the callback
    /// both yield absentEntryReturnValue and are logged only at verbose level. Other exception
    /// types propagate.
    /// </summary>
    protected T OpenSubsetDirectoryEntry<T>(IDirectoryEntryFactory entryFactory, string ldapPath, Func<IDirectoryEntry, T> processDirectoryEntry, T absentEntryReturnValue)
    {
      if (ActiveDirectoryProviderHelper.ExecuteExtendingKnownActiveDirectoryComExceptions(() => !entryFactory.Exists(ldapPath), ldapPath))
      {
        CommonActiveDirectoryStorageParameters.Logger.WriteVerbose(ldapPath + " not exists");
        return absentEntryReturnValue;
      }
      
      using (var directoryEntry = entryFactory.CreateDirectoryEntry(ldapPath))
      {
        try
        {
          return processDirectoryEntry(directoryEntry);
        }
        catch (System.Runtime.InteropServices.COMException exc)
        {
          CommonActiveDirectoryStorageParameters.Logger.WriteVerbose(ldapPath + " creation error " + exc);
          return absentEntryReturnValue;
        }
      }
    }

    /// <summary>
    /// A new child is added under the container but is not committed here. Save commits it after
    /// the modifier has filled it.
    /// </summary>
    private IDirectoryEntry GetOrCreateSubsetDirectoryEntry()
    {
      var subsetEntryLdapPath = (GetSubsetPath()).ToLdapPath();
      if (CommonActiveDirectoryStorageParameters.DirectoryEntryFactory.Exists(subsetEntryLdapPath))
        return CommonActiveDirectoryStorageParameters.DirectoryEntryFactory.CreateDirectoryEntry((GetSubsetPath()).ToLdapPath());

      EnsureSubsetContainerExists();
      
      // With the base EnsureSubsetContainerExists and ActiveDirectorySubsetContainersManager, this
      // second lookup finds the container that was just created and returns its path.
      using (var containerDirectoryEntry = CommonActiveDirectoryStorageParameters.DirectoryEntryFactory.CreateDirectoryEntry((GetOrCreateSubsetContainerPath()).ToLdapPath()))
      {
        var subsetDirectoryEntry = containerDirectoryEntry.Children.Add("CN=" + GetSubsetName(), "msDS-App-Configuration");
        // Rights are set on the uncommitted child before it is returned, ahead of the
        // CommitChanges in Save.
        CommonActiveDirectoryStorageParameters.SubsetActiveDirectoryAccessRightsSetter.SetSubsetAccessRights(SettingsType, subsetDirectoryEntry);

        return subsetDirectoryEntry;
      }
    }

    private string GetOrCreateSubsetContainerPath()
    {
      return CommonActiveDirectoryStorageParameters.ActiveDirectorySubsetContainersManager.GetOrCreateSubsetContainer(CommonActiveDirectoryStorageParameters.WellKnownActiveDirectoryPathsProvider.GetSubsetContainerPath(GetSubsetContainerSubPathElements()));
    }

    private string GetSubsetName()
    {
      return CommonActiveDirectoryStorageParameters.SubsetNameGetter.GetSubsetName(ActiveDirectoryConfigurationStorageParameters.SettingsType);
    }

    private SubsetLoadingResult LoadCore()
    {
      return OpenSubsetDirectoryEntry(CommonActiveDirectoryStorageParameters.DirectoryEntryFactory, (GetSubsetPath()).ToLdapPath(), entry => CreateActiveDirectorySubsetModifier().Load(entry), SubsetLoadingResult.SubsetIsUnavailable);
    }
  }
}
