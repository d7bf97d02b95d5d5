using System;

using Common.Configuration;
using Enterprise.Common.Aspects;

using JetBrains.Annotations;

using Common.Configuration.SubsetsInformation;

namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Содержит методы для сохранения и загрузки настроек подсистем для информации о профиле в Active Directory.
    /// </summary>
    public sealed class ProfileStorageFactory : ActiveDirectoryStorageFactoryBase, IProfileStorageFactory
    {
        /// <summary>
        /// Initializes the <see cref="ProfileStorageFactory"/> class.
        /// </summary>
        /// <param name="parameters">Параметры фабрики.</param>
        /// <param name="serverProfileStatusProvider">Поставщик информации о профиле сервера.</param>
        [NotNullArguments]
        public ProfileStorageFactory([NotNull] ActiveDirectoryConfigurationStorageFactoryParameters parameters, [NotNull] IServerProfileStatusProvider serverProfileStatusProvider)
            : base(parameters)
        {
            _serverProfileStatusProvider = serverProfileStatusProvider;
        }

        #region Public Implementation of ActiveDirectoryStorageFactoryBase
        /// <summary>
        /// Определяет, можно ли обработать данный тип подсистемы.
        /// </summary>
        /// <returns>
        /// true, если данный тип подсистемы можно обработать; в противном случае — false.
        /// </returns>
        [NotNullArguments]
        public override bool CanHandleSubsetType([NotNull] Type settingsType)
        {
            // Both conditions must hold: the subsystem must be profilable and server profiles must
            // be enabled. When profiles are disabled, profilable subsystems are not handled here,
            // even though they could have a profile container.
            if ((TraitsHelper.IsProfilableSubset(Parameters.SubsetDescriptionProvider[settingsType])) && (_serverProfileStatusProvider.GetServerProfileStatus().IsProfileEnabled))
            {
                return true;
            }
            // Declining leaves the subsystem type to another factory that answers true for it.
            return false;
        }
        #endregion
        
        #region Protected Implementation of ActiveDirectoryStorageFactoryBase
        /// <summary>
        /// Создает <see cref="IActiveDirectorySubsetStorage"/> для указанного типа подсистемы.
        /// </summary>
        /// <param name="settingsType">Тип настроек подсистемы, хранилище которого необходимо получить.</param>
        /// <returns>Хранилище подсистемы.</returns>
        [NotNull]
        protected override IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType)
        {
            // The profile name is read from the provider each time a storage is created, not
            // cached in the factory, so a storage built after a profile switch uses the new
            // profile's container.
            return
                new ProfileConfigurationStorage(Parameters.CommonActiveDirectoryStorageParameters, CreateConfigurationStorageParameters(settingsType), _serverProfileStatusProvider.GetServerProfileStatus().ProfileName);
        }
        #endregion

        /// <summary>
        /// Queried by both CanHandleSubsetType and CreateSubsetStorageCore; the two calls may see
        /// different statuses if the profile changes between them.
        /// </summary>
        private readonly IServerProfileStatusProvider _serverProfileStatusProvider;
    }
}
