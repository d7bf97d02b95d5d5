namespace Common.ActiveDirectoryProviders
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Enterprise.Common;
    using Enterprise.Common.ActiveDirectory;

    /// <summary>Источник, предоставляющий доступ к членам группы Active Directory.</summary>
    public sealed class RenviliaActiveDirectoryGroupMembersProvider : IRenviliaGroupMembersProvider
    {
        /// <summary>Источник данных участников активной директории.</summary>
        private readonly IGroupMembersDataProvider _groupMembersDataProvider;

        /// <summary>
        /// Инициализирует новый объект класса <see cref="RenviliaActiveDirectoryGroupMembersProvider" />.
        /// </summary>
        /// <param name="groupMembersDataProvider">Источник данных о участниках группы в активной директории.</param>
        public RenviliaActiveDirectoryGroupMembersProvider(IGroupMembersDataProvider groupMembersDataProvider)
        {
            _groupMembersDataProvider = groupMembersDataProvider;
        }
        
        /// <summary>
        /// Пытается получить члены группы по её Active Directory Guid.
        /// </summary>
        /// <param name="groupGuid">Guid группы.</param>
        /// <param name="proxyAddresses">Когда эта функция вернула исключение <see cref="ActiveDirectoryPermissionsException">ActiveDirectoryPermissionsException</see> значение <b>Null</b>, в противном случае содержит адреса электронной почты членов группы.</param>
        /// <returns>В случае успешного выполнения и исполнения этой функции, отдаст <b>True</b>, в ином случае отдаст <b>False</b>.</returns>
        public bool TryGetGroupMembers(Guid groupGuid, [NullIsOk] out ReadOnlyCollection<GroupMember> proxyAddresses)
        {
            QueryResult queryResult;
            const string ProxyAddressName = "proxyaddresses";
            const string LegacyExchangedName = "legacyexchangedn";
            const string DisplayNameAttributeName = "cn";
            // The three requested attributes are exactly those the shared converter reads;
            // dropping one from this list would make conversion fail on a missing key.
            if (!_groupMembersDataProvider.TryGetGroupMembers(groupGuid, new[] { ProxyAddressName, LegacyExchangedName, DisplayNameAttributeName }, out queryResult))
            {
                // On failure the out value is null, not an empty list, so callers must check the
                // return value before using it.
                proxyAddresses = null;
                return false;
            }

            // A group member with several SMTP addresses appears once per address, so the count
            // can exceed the number of directory objects.
            proxyAddresses = GetProxyAddresses(queryResult).ToList().AsReadOnly();
            return true;
        }
        
        private static IEnumerable<GroupMember> GetProxyAddresses(QueryResult queryResult)
        {
            // Each queried item is flattened into its per-address members and materialised at
            // once, so conversion errors surface here rather than during later enumeration.
            return queryResult.Items.SelectMany(ActiveDirectoryProviderHelper.ConvertAdObjectToGroupMember).ToArray();
        }
    }
}
