/*
 * Looks up a directory member by GUID in the global catalog and converts its attributes into a
 * read-only collection of GroupMember values, reporting success through a bool result with an out
 * parameter. Directory lookup failures are logged at information level and turned into a false
 * result instead of being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Logging;

namespace Common.ActiveDirectoryProviders
{
    public sealed class ActiveDirectoryMemberEmailsProvider : IMemberEmailsProvider
    {
        [PostSharp.Patterns.Contracts.NotNull]
        private readonly IComponentLogger _logger;

        [PostSharp.Patterns.Contracts.NotNull]
        private readonly IDirectoryEntryFactory _directoryEntryFactory;

        public ActiveDirectoryMemberEmailsProvider(
            [PostSharp.Patterns.Contracts.NotNull] IComponentLogger logger, 
            [PostSharp.Patterns.Contracts.NotNull] IDirectoryEntryFactory directoryEntryFactory)
        {
            _logger = logger;
            _directoryEntryFactory = directoryEntryFactory;
        }

        public bool TryGetProxyAddressesByGuid(Guid memberGuid, [NullIsOk] out ReadOnlyCollection<GroupMember> proxyAddresses)
        {
            try
            {
                using (IDirectoryEntry memberEntry = this._directoryEntryFactory.SearchInGlobalCatalogByGuid(memberGuid))
                {
                    // The helper is handed a lambda that reads the values of a named attribute
                    // from memberEntry, so the conversion runs inside the using block while the
                    // entry is still open.
                    proxyAddresses = ActiveDirectoryProviderHelper.ConvertAdObjectToGroupMember(attributeName => memberEntry.Properties[attributeName].Values);
                    return true;
                }
            }
            catch (DirectoryServicesCOMException exception)
            {
                // Only DirectoryServicesCOMException is caught here; any other exception
                // propagates. The out value is null whenever the method returns false.
                this._logger.WriteInformation($"An error occurred in attempt to get proxy addresses in AD by guid = {memberGuid}, error is {exception.ExtendedErrorMessage}");
                proxyAddresses = null;
                return false;
            }
        }
    }
}
