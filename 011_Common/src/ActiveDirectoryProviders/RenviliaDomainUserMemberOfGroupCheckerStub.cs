namespace Common.ActiveDirectoryProviders
{
    using System.Security.Principal;

    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.ExtensionAlgorithms;

    /// <summary>
    /// Заглушка для <see cref="IDomainUserMemberOfGroupChecker"/> при работе RENVILIA.
    /// </summary>
    public sealed class RenviliaDomainUserMemberOfGroupCheckerStub : IDomainUserMemberOfGroupChecker
    {
        private readonly DomainUserMemberOfGroupCheckerStub _domainUserMemberOfGroupCheckerStub;

        /// <summary>
        /// Инициализирует новый объект класса <see cref="RenviliaDomainUserMemberOfGroupCheckerStub" />.
        /// </summary>
        /// <param name="isProductAdministrator">Установите значение <b>True</b>, Чтобы проверка условий по группе администраторов была <b>True</b>.</param>
        /// <param name="isSecurityOfficer">Установите значение <b>True</b>, Чтобы проверка условий по группе офицеров безопасности была <b>True</b>.</param>
        /// <param name="isAvOperator">Установите значение <b>True</b>, Чтобы проверка условий по группе операторов AV была <b>True</b>.</param>
        /// <param name="isAvSecurityOfficer">Установите значение <b>True</b>, Чтобы проверка условий по группе офицеров безопасности AV была <b>True</b>.</param>
        public RenviliaDomainUserMemberOfGroupCheckerStub(bool isProductAdministrator = false, bool isSecurityOfficer = false, bool isAvOperator = false, bool isAvSecurityOfficer = false)
        {
            // The four flags map, in order, onto the four Renvilia group names passed after them;
            // reordering either list changes which group each flag answers for.
            _domainUserMemberOfGroupCheckerStub = new DomainUserMemberOfGroupCheckerStub(isProductAdministrator, isSecurityOfficer, isAvOperator, isAvSecurityOfficer, "Renvilia Administrators", "Renvilia Security Officers", "Renvilia AV Operators", "Renvilia AV Security Officers");
        }

        /// <summary>
        /// Проверяет, является ли пользователь с данным SID членом определённой группы.
        /// </summary>
        /// <param name="userSecurityIdentifier">Идентификатор безопасности пользователя, который будет проверен на наличие прав в группе.</param>
        /// <param name="groupName">Имя группы.</param>
        /// <returns>Возвращает истину если пользователь принадлежит к указанной группе.</returns>
        public bool IsUserMemberOfGroup(SecurityIdentifier userSecurityIdentifier, string groupName)
        {
            // Membership in "Renvilia Watchdog Service" is always granted regardless of the flags,
            // matched without regard to case; every other group goes to the flag-driven stub.
            return groupName.EqualsIgnoreCase("Renvilia Watchdog Service") ? true : _domainUserMemberOfGroupCheckerStub.IsUserMemberOfGroup(userSecurityIdentifier, groupName);
        }
    }
}
