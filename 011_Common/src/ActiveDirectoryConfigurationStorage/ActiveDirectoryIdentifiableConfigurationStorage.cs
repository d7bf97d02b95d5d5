/*
 * Stores a subset that carries an identifier, tied to one server identifier. Save fills an empty
 * Id with that identifier before the base save runs. Each modifier the base class creates for Save
 * and Load is replaced by an identifiable modifier built with the same identifier. Remove reuses
 * the base opening logic, so a missing entry is ignored without error.
 */
using Enterprise.Common.ActiveDirectory;
using Enterprise.Configuration;

namespace Common.ActiveDirectoryConfigurationStorage
{
  public sealed class ActiveDirectoryIdentifiableConfigurationStorage : GlobalActiveDirectoryConfigurationStorage
  {
    public ActiveDirectoryIdentifiableConfigurationStorage
    (
      CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters,
      ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters,
      string serverIdentifier
    )
      : base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
    {
      _serverIdentifier = serverIdentifier;
    }

    public void Remove()
    {
      OpenSubsetDirectoryEntry
        (
          CommonActiveDirectoryStorageParameters.DirectoryEntryFactory,
          (GetSubsetPath()).ToLdapPath(),
          entry =>
            {
              CreateIdentifiableActiveDirectorySubsetModifier().Remove(entry);
              // The 0 only satisfies the generic result type of OpenSubsetDirectoryEntry and is
              // discarded along with the fallback 0. Remove therefore cannot tell a removal apart
              // from an absent entry or a COM failure.
              return 0;
            },
          0
        );
    }

    public override void Save(object subset)
    {
      // The subset must implement IIdentifiable, or the cast throws InvalidCastException. A
      // non-empty Id is kept, and only a null or empty Id is replaced.
      if (string.IsNullOrEmpty(((IIdentifiable)subset).Id))
        ((IIdentifiable)subset).Id = _serverIdentifier;

      base.Save(subset);
    }

    protected override IActiveDirectorySubsetModifier CreateActiveDirectorySubsetModifier()
    {
      return CreateIdentifiableActiveDirectorySubsetModifier();
    }

    private IdentifiableActiveDirectorySubsetModifier CreateIdentifiableActiveDirectorySubsetModifier()
    {
      return new IdentifiableActiveDirectorySubsetModifier(ActiveDirectoryConfigurationStorageParameters.SubsetSerializer, _serverIdentifier);
    }

    private readonly string _serverIdentifier;

  }
}
