/*
 * Base for collectors that report the access rules on one Active Directory entry. The constructor
 * turns the given path into LDAP form, checks whether that entry exists and opens a DirectoryEntry
 * only when it does. Otherwise ServiceEntry stays null and DoesObjectExist reports false.
 * Subclasses pass ServiceEntry or other entries to CollectActiveDirectoryEntryPermissions, which
 * writes one line per identity into a StringBuilder shared with the caller.
 */
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Text;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Helpers;
using Enterprise.InfoCollector.Services;

namespace Enterprise.InfoCollector.Collectors
{
  public abstract class ActiveDirectoryServicesEntryPermissionsCollectorBase : PermissionsCollectorBase
  {
    protected ActiveDirectoryServicesEntryPermissionsCollectorBase(InfoCollectorLogger logger, string serviceEntryPath)
      : base(logger)
    {
      var serviceEntryLdapPath = ADsPathUtilities.ToLdapPath(serviceEntryPath);
      ServiceEntry = IsEntryExist(serviceEntryLdapPath) ? new DirectoryEntry(serviceEntryLdapPath) : null;
    }

    protected DirectoryEntry ServiceEntry { get; private set; }

    protected override bool DoesObjectExist()
    {
      return (ServiceEntry != null);
    }

    /// <summary>
    /// Writes a fixed notice when the entry yields no rules. Otherwise it groups the rules by
    /// identity name and prints that name followed by the effective rights, built from the group's
    /// Allow rules and their ActiveDirectoryRights. Two rules for the same account therefore
    /// produce a single line.
    /// </summary>
    protected static void CollectActiveDirectoryEntryPermissions(StringBuilder contentBuilder, DirectoryEntry entry)
    {
      var entryPermissions = ActiveDirectoryHelper.GetPermissions(entry);
      if (!entryPermissions.Any())
      {
        contentBuilder.AppendLine("The Active Directory entry has no permissions or they not allowed.");
        return;
      }

      var permissionGroups =
        ActiveDirectoryHelper.GetPermissions(entry).GroupBy(permission => permission.IdentityReference.Value);
      foreach (var permissionGroup in permissionGroups)
      {
        contentBuilder.AppendLineFormat("{0} {1}", permissionGroup.Key,
                                        PermissionsHelper.GetEffectiveAccessPermissions(permissionGroup,
                                                                                        rule =>
                                                                                        rule.AccessControlType ==
                                                                                        AccessControlType.Allow,
                                                                                        rule => rule.ActiveDirectoryRights));
      }
    }

    /// <summary>
    /// A COMException from the existence probe counts as a missing entry, so an unreachable
    /// directory does not make construction throw.
    /// </summary>
    private static bool IsEntryExist(string path)
    {
      try
      {
        return DirectoryEntry.Exists(path);
      }
      catch (COMException)
      {
        return false;
      }
    }
  }
}
