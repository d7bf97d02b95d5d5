namespace Common.ActiveDirectoryProviders
{
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.AspectsWeaver;

    /// <summary>
    /// Провайдер для получения пользователя AD.
    /// </summary>
    public sealed class ActiveDirectoryUserProvider : ActiveDirectoryUserProviderBase, IActiveDirectoryUserProvider
    {
        private readonly IActiveDirectoryPartitionResolver _adPartitionResolver;

        /// <summary>
        /// Инициализирует новый объект класса <see cref="ActiveDirectoryUserProvider"/>.
        /// </summary>
        /// <param name="directoryEntryFactory">Фабрика для записей AD.</param>
        /// <param name="adPartitionResolver">Объект искатель разделов активной директории.</param>
        public ActiveDirectoryUserProvider(IDirectoryEntryFactory directoryEntryFactory, IActiveDirectoryPartitionResolver adPartitionResolver)
            : base(directoryEntryFactory)
        {
            _adPartitionResolver = adPartitionResolver;
        }

        /// <summary>
        /// Возвращает пользователя по его адресу электронной почты.
        /// </summary>
        /// <param name="email">Адрес электронной почты пользователя.</param>
        /// <returns>Объект пользователя активной директории.</returns>
        public ActiveDirectoryUser GetUserByEmail(string email)
        {
            // The search matches the proxyAddresses attribute, so the address is prefixed with the
            // SMTP type before querying and any primary or secondary address of the object can
            // match.
            var memberResult = EntryFactory.QueryAdMemberAttributesByParameter(
                _adPartitionResolver,
                new[] { "objectGUID", "manager", "displayName", "cn" }, 
                "proxyAddresses", ActiveDirectoryHelper.AddSmtpPrefix(email), 
                AdMemberType.Any);

            // A missing object, or one whose objectGUID is not a single value, yields the shared
            // empty user instead of null, so callers need no null check.
            if (memberResult == null || !memberResult.HasSingleAttribute("objectGUID"))
            {
                return ActiveDirectoryUser.Empty;
            }

            var objectGuid = memberResult.GetAdObjectGuid();
            var managerInfo = GetManagerInfoByQueryResult(memberResult);
            return new ActiveDirectoryUser(
                objectGuid, 
                string.Format("{0} ({1})", memberResult.GetDisplayOrCommonName(), email), 
                email, 
                managerInfo,
                true);
        }
    }
}
