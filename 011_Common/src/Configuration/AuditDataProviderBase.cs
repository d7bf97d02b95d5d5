namespace Common.Configuration
{
    using Enterprise.Configuration;
    using Enterprise.Configuration.Persistence;

    /// <summary>
    /// Базовый класс для провайдера данных аудита.
    /// </summary>
    public abstract class AuditDataProviderBase : IAuditDataProvider
    {
        private readonly ISubsetTypeManager _subsetTypeManager;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="AuditDataProviderBase"/>.
        /// </summary>
        /// <param name="subsetTypeManager">Менеджер субсетов для создания конфигурации аудита.</param>
        protected AuditDataProviderBase(ISubsetTypeManager subsetTypeManager)
        {
            _subsetTypeManager = subsetTypeManager;
        }

        /// <summary>Получает имя пользователя.</summary>
        /// <returns>Имя пользователя.</returns>
        protected abstract string GetUserName();

        /// <summary>
        /// Предоставляет данные об аудите.
        /// </summary>
        /// <param name="actingUserLogin">Имя действующего пользователя.</param>
        /// <returns>Данные об аудите.</returns>
        public IAuditDataHolder GetAuditData(string actingUserLogin = "")
        {
            // A new audit holder is created on every call, so results are independent of each
            // other.
            var result = _subsetTypeManager.CreateObject<IAuditDataHolder>();
            // Only the exact empty string falls back to the derived user name; a null argument is
            // not empty and is stored as null.
            result.AuditDataUserLogin = actingUserLogin != string.Empty ? actingUserLogin : GetUserName();

            return result;
        }
    }
}
