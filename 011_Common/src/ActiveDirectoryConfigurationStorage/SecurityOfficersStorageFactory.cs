using System;

using JetBrains.Annotations;

using Enterprise.Common.Aspects;


namespace Common.ActiveDirectoryConfigurationStorage
{
    /// <summary>
    /// Содержит методы для сохранения и загрузки настроек подсистем для ответственных за безопасность в Active Directory.
    /// </summary>
    public sealed class SecurityOfficersStorageFactory : ActiveDirectoryStorageFactoryBase, ISecurityOfficersStorageFactory
    {
        /// <summary>
        /// Initializes the <see cref="SecurityOfficersStorageFactory"/> class.
        /// </summary>
        /// <param name="parameters">Параметры фабрики.</param>
        [NotNullArguments]
        public SecurityOfficersStorageFactory([NotNull] ActiveDirectoryConfigurationStorageFactoryParameters parameters)
            : base(parameters)
        {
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
            // The only test is the security officers trait on the subsystem description; unlike
            // the profile factory, server profile status plays no part here.
            return Parameters.SubsetDescriptionProvider[settingsType].HasTrait<Common.Configuration.SubsetsInformation.Traits.SecurityOfficersSubsetTrait>();
        }
        #endregion
        
        #region Protected Implementation of ActiveDirectoryStorageFactoryBase
        /// <summary>
        /// Создает <see cref="SecurityOfficersStorage"/> для указанного типа подсистемы.
        /// </summary>
        /// <param name="settingsType">Тип настроек подсистемы, хранилище которого необходимо получить.</param>
        /// <returns>Хранилище подсистемы.</returns>
        [NotNull]
        protected override IActiveDirectorySubsetStorage CreateSubsetStorageCore(Type settingsType)
        {
            // Only the common storage parameters and the per-type parameters are passed; no
            // profile name is involved, so security officers' settings are stored the same way
            // whatever the server profile.
            return
                new SecurityOfficersStorage(Parameters.CommonActiveDirectoryStorageParameters, CreateConfigurationStorageParameters(settingsType));
        }
        #endregion
    }
}
