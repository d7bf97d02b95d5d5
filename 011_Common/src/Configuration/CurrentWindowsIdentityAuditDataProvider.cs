namespace Common.Configuration
{
    using Enterprise.Common;
    using Enterprise.Configuration;
    using Enterprise.Configuration.Persistence;

    /// <summary>
    /// Провайдер данных аудита, берущий имя пользователя из текущего состояния Windows.
    /// </summary>
    public class CurrentWindowsIdentityAuditDataProvider : AuditDataProviderBase
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CurrentWindowsIdentityAuditDataProvider" />.
        /// </summary>
        /// <param name="subsetTypeManager">Менеджер субсетов для создания конфигурации аудита.</param>
        public CurrentWindowsIdentityAuditDataProvider(ISubsetTypeManager subsetTypeManager)
            : base(subsetTypeManager)
        {
        }

        /// <summary>Получает имя пользователя.</summary>
        /// <returns>Имя пользователя.</returns>
        protected override string GetUserName()
        {
            // The name comes from the Windows identity of the running process or thread, not from
            // any caller-supplied value.
            return UserLoginExtractor.GetCurrentWindowsIdentityLogin();
        }
    }
}
