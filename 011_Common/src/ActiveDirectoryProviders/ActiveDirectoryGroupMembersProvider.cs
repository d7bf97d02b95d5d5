/*
 * Lists a group's members given the group's GUID. The group's distinguished name is resolved
 * first. Each child of the global catalog root is then searched for objects whose memberOf equals
 * that name, and each hit is converted to one or more GroupMember entries. A
 * DirectoryServicesCOMException is logged as a warning and reported as false with a null output.
 */
using ClusterAwareness.ActiveDirectory;
using Enterprise.Common;
using Enterprise.Common.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.Linq;

namespace Common.ActiveDirectoryProviders
{
    public class ActiveDirectoryGroupMembersProvider : IGroupMembersProvider
    {
        private readonly IComponentLogger _logger;

        public ActiveDirectoryGroupMembersProvider(IComponentLogger logger)
        {
            AdvancedGuard.CheckValuesNotNull(new { logger });

            _logger = logger;
        }

        public bool TryGetGroupMembers(Guid groupGuid, out ReadOnlyCollection<GroupMember> proxyAddresses)
        {
            var result = new List<GroupMember>();

            try
            {
                using (var globalCatalog = new DirectoryEntry("GC:"))
                {
                    // Children are searched one after another and their hits appended without
                    // removing duplicates, so a member found under several children appears once
                    // per child.
                    var gcChildren = globalCatalog.Children.OfType<DirectoryEntry>();
                    foreach (var globalCatalogEntry in gcChildren)
                    {
                        // The distinguished name is resolved by GUID through
                        // ActiveDirectoryProviderHelper once for each child entry.
                        result.AddRange(GetProxyAddresses(globalCatalogEntry, GetGroupDistinguishedName(groupGuid)));
                    }
                }
            }
            catch (DirectoryServicesCOMException exception)
            {
                _logger.WriteWarning(
                    string.Format(
                        "Error processing AD with guid = {0}, error is {1}",
                        groupGuid,
                        exception.ExtendedErrorMessage));

                // Only DirectoryServicesCOMException becomes a false result. Members gathered from
                // earlier children before the failure are dropped.
                proxyAddresses = null;
                return false;
            }

            proxyAddresses = result.AsReadOnly();
            return true;
        }

        private static string GetGroupDistinguishedName(Guid groupGuid)
        {
            using (var groupEntry = ActiveDirectoryProviderHelper.SearchByGuid(groupGuid))
            {
                // The first value of distinguishedName is taken as the group's name.
                return (string)groupEntry.Properties["distinguishedName"][0];
            }
        }

        private IEnumerable<GroupMember> GetProxyAddresses(DirectoryEntry globalCatalogEntry, string groupDistinguishedName)
        {
            using (
                var searcher = new DirectorySearcher(
                    globalCatalogEntry,
                    string.Format("(memberOf={0})", ActiveDirectoryHelper.EscapeLdapString(groupDistinguishedName))))
            {
                // Only these three attributes are requested for each matching object.
                searcher.PropertiesToLoad.Add("proxyaddresses");
                searcher.PropertiesToLoad.Add("legacyExchangeDN");
                searcher.PropertiesToLoad.Add("cn");

                using (var searchResults = searcher.FindAll())
                {
                    // ToArray forces the conversion while searchResults is still open; a lazy
                    // sequence would be enumerated after the using block had disposed it.
                    // SelectMany lets one search result yield several members.
                    return
                        searchResults
                        .OfType<SearchResult>()
                        .SelectMany(ActiveDirectoryProviderHelper.ConvertAdObjectToGroupMember)
                        .ToArray();
                }
            }
        }
    }
}
