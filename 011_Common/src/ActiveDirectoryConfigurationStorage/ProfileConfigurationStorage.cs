using Enterprise.Common.Aspects;

using JetBrains.Annotations;

using Common.Configuration;

namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Содержит методы для сохранения и загрузки настроек подсистем для профиля Active Directory.
    /// </summary>
    public sealed class ProfileConfigurationStorage : ActiveDirectoryConfigurationStorageBase
    {
        /// <summary>
        /// Inits the specified storage AD suffix.
        /// </summary>
        /// <param name="commonActiveDirectoryStorageParameters">Параметры хранения в Active Directory.</param>
        /// <param name="activeDirectoryConfigurationStorageParameters">Параметры хранилища конфигурации Active Directory.</param>
        /// <param name="profileName">Имя профиля.</param>
        [NotNullArguments]
        public ProfileConfigurationStorage([NotNull] CommonActiveDirectoryStorageParameters commonActiveDirectoryStorageParameters, [NotNull] ActiveDirectoryConfigurationStorageParameters activeDirectoryConfigurationStorageParameters, [NotNull] string profileName)
            : base(commonActiveDirectoryStorageParameters, activeDirectoryConfigurationStorageParameters)
        {
            // The profile name is kept as given; it becomes the first, innermost path element of
            // the subsystem container, so each profile gets its own container.
            _profileName = profileName;
        }

        #region Protected Implementation of ActiveDirectoryConfigurationStorageBase
        /// <summary>
        /// Возвращает элементы пути контейнера подсистемы.
        /// </summary>
        /// <returns>Элементы пути контейнера подсистемы.</returns>
        protected override string[] GetSubsetContainerSubPathElements()
        {
            // Elements run from the subsystem's own container outward: the profile's container
            // sits under the shared "RENVILIAProfiles" container. Swapping the order would look under a
            // container named after the profile instead.
            return new[]
                   {
                       _profileName,
                       @"RENVILIAProfiles"
                   };
        }
        #endregion

        /// <summary>
        /// Fixed at construction, so a storage instance keeps addressing the same profile even if
        /// the server profile changes later.
        /// </summary>
        private readonly string _profileName;
    }
}
