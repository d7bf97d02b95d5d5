namespace Common.ActiveDirectoryProviders
{
    using System.Security.Principal;

    using Common.ActiveDirectory;

    using Enterprise.Common.ActiveDirectory;
    using Enterprise.Common.AspectsWeaver;

    /// <summary>
    /// Класс, определяющий члены определённой группы (доступ к неполному функционалу).
    /// В зависимости от окружения использует режим Edge или обычный.
    /// </summary>
    public sealed class DomainUserMemberOfGroupCheckerWithEdgeMode : IDomainUserMemberOfGroupChecker
    {
        private readonly IDomainUserMemberOfGroupChecker _domainUserMemberOfGroupChecker;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DomainUserMemberOfGroupCheckerWithEdgeMode"/>.
        /// </summary>
        /// <param name="ldapDcResolverWithAdamSupport">Искатель контроллера домена с поддержкой ADAM.</param>
        /// <param name="domainUserMemberOfGroupChecker">Проверяет является ли пользователь администратором.</param>
        /// <param name="edgeDomainUserMemberOfGroupChecker">Проверяет является ли пользователь администратором в изолированном Exchange окружении.</param>
        public DomainUserMemberOfGroupCheckerWithEdgeMode(LdapDcResolverWithAdamSupport ldapDcResolverWithAdamSupport, IDomainUserMemberOfGroupChecker domainUserMemberOfGroupChecker, IDomainUserMemberOfGroupChecker edgeDomainUserMemberOfGroupChecker)
        {
            // The choice is made once at construction; a change of ADAM mode afterwards is not
            // picked up until a new instance is created.
            _domainUserMemberOfGroupChecker = ldapDcResolverWithAdamSupport.IsAdamModeEnabled ? edgeDomainUserMemberOfGroupChecker : domainUserMemberOfGroupChecker;
        }

        /// <summary>
        /// Проверяет, является ли пользователь с данным SID членом определённой группы.
        /// </summary>
        /// <param name="userSecurityIdentifier">Идентификатор безопасности пользователя, который будет проверен на наличие прав в группе.</param>
        /// <param name="groupName">Имя группы.</param>
        /// <returns>Возвращает истину если пользователь принадлежит к указанной группе.</returns>
        public bool IsUserMemberOfGroup(SecurityIdentifier userSecurityIdentifier, string groupName)
        {
            // All membership questions are forwarded unchanged to the checker chosen at
            // construction.
            return _domainUserMemberOfGroupChecker.IsUserMemberOfGroup(userSecurityIdentifier, groupName);
        }
    }
}
