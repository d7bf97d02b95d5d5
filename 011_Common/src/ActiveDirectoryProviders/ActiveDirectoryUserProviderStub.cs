namespace Common.ActiveDirectoryProviders
{
    using System;
    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.AspectsWeaver;

    /// <summary>
    /// Заглушка для получения пользователей AD.
    /// </summary>
    public sealed class ActiveDirectoryUserProviderStub : IActiveDirectoryUserProvider
    {
        /// <summary>
        /// Возвращает пользователя по его адресу электронной почты.
        /// </summary>
        /// <param name="email">Адрес электронной почты пользователя.</param>
        /// <returns>Объект пользователя активной директории.</returns>
        public ActiveDirectoryUser GetUserByEmail(string email)
        {
            // A fresh GUID is generated on every call, so two lookups never return equal
            // identifiers; the input address is ignored and the user is marked as not taken from
            // the directory.
            return new ActiveDirectoryUser(Guid.NewGuid(), "reactivetest", "reactivetest@accepteddomain.kom", ManagerInfo.Empty, false);
        }
    }
}
