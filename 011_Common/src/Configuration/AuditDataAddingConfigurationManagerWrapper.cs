namespace Common.Configuration
{
    using Enterprise.Common;
    using Enterprise.Common.AspectsWeaver;
    using Enterprise.Configuration;

    /// <summary>
    /// Класс, являющийся дополнением для класса ConfigurationManager.
    /// Добавляется пользователь при сохранении конфигурации.
    /// </summary>
    public sealed class AuditDataAddingConfigurationManagerWrapper : IConfigurationManager
    {
        private readonly IConfigurationManager _wrapped;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AuditDataAddingConfigurationManagerWrapper"/>.
        /// </summary>
        /// <param name="wrapped"><see cref="ConfigurationManager"/> конфигурации.</param>
        public AuditDataAddingConfigurationManagerWrapper(IConfigurationManager wrapped)
        {
            _wrapped = wrapped;
        }

        /// <summary>Загружает конфигурацию <paramref name="subsetType"/>.</summary>
        /// <param name="subsetType">Тип конфигурации.</param>
        /// <returns>Загруженная конфигурация <paramref name="subsetType"/>.</returns>
        [ArgumentsNotNull, TraceAspect]
        public object Load(System.Type subsetType)
        {
            return _wrapped.Load(subsetType);
        }

        /// <summary>Сохраняет конфигурацию.</summary>
        /// <param name="subset">Объект конфигурации для сохранения.</param>
        [ArgumentsNotNull, TraceAspect]
        public void Save(object subset)
        {
            ((IAuditDataHolder)subset).AuditDataUserLogin = UserLoginExtractor.GetCurrentWindowsIdentityLogin();
            // The login is written onto the object before delegating, so the saved configuration
            // carries the Windows user who performed the save; a subset that does not implement
            // IAuditDataHolder throws InvalidCastException and is not saved.
            _wrapped.Save(subset);
        }
    }
}
