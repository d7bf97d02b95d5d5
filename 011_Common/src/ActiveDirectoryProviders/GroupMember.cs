namespace Common.ActiveDirectoryProviders
{
    using Enterprise.Common.AspectsWeaver;

    /// <summary>Член Windows группы.</summary>
    public sealed class GroupMember
    {
        /// <summary>
        /// Инициализирует новый объект класса <see cref="GroupMember" />.
        /// </summary>
        /// <param name="email">Адрес электронной почты члена группы.</param>
        /// <param name="displayName">Отображаемое имя члена группы.</param>
        /// <param name="legacyExchangeDn">Доменный идентификатор члена группы.</param>
        public GroupMember(string email, string displayName, string legacyExchangeDn)
        {
            // Values are stored as given; the converter passes empty strings rather than null when
            // "cn" or "legacyexchangedn" is absent.
            Email = email;
            DisplayName = displayName;
            LegacyExchangeDn = legacyExchangeDn;
        }

        /// <summary>Электронная почта члена группы.</summary>
        public string Email { [TraceAspect] get; private set; }

        /// <summary>Отображаемое имя члена группы.</summary>
        public string DisplayName { [TraceAspect] get; private set; }

        /// <summary>Доменный идентификатор члена группы.</summary>
        public string LegacyExchangeDn { [TraceAspect] get; private set; }
    }
}
