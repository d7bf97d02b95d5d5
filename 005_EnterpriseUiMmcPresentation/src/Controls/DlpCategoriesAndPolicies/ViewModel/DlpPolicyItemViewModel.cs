using System;
using System.Linq;
using Enterprise.Common.Dlp;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Notifications;
using Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services;
using Enterprise.Ui.Mmc.Presentation.Helpers;


namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    /// <summary>
    /// Представляет элемент списка DLP политик
    /// </summary>
    public sealed class DlpPolicyItemViewModel : DlpCategoriesAndPoliciesTreeNodeViewModel, IDlpCategoriesAndPoliciesTreeItemViewModel
    {
        #region Обозначение типа

        /// <summary>
        /// Родительская категория политики
        /// </summary>
        private readonly IDlpCategory _parentCategory;

        /// <summary>
        /// Модель представления для предварительного просмотра политики
        /// </summary>
        private IDlpPolicyPreviewViewModel _policyPreviewViewModel;

        #endregion

        /// <summary>
        /// Заголовок политики
        /// </summary>
        private string _policyCaption;

        /// <summary>
        /// Имя политики
        /// </summary>
        private string _policyName;

        /// <summary>
        /// Действие политики
        /// </summary>
        private string _policyAction;

        /// <summary>
        /// Тип рабочей политики
        /// </summary>
        private PolicyWorkingType _policyWorkingType;

        /// <summary>
        /// Список получателей уведомлений при срабатывании политик
        /// </summary>
        private string[] _notificationReceivers;

        private readonly IResourceProvider _resourceProvider;
        private readonly IPolicySettingsManager _policySettingsManager;
        private readonly IFormatProvider _formatProvider;

        private DlpIncidentSeverity _policySeverity;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DlpPolicyItemViewModel"/>. 
        /// </summary>
        /// <param name="dlpPolicy">Настройки DLP политики</param>
        /// <param name="parentCategory">Родительская категория, для данной политики</param>
        /// <param name="resourceProvider">Провайдер локализованных ресурсов</param>
        /// <param name="policySettingsManager">Менеджер настроек политики</param>
        /// <param name="policyPreviewViewModel">Модель представления для предварительного просмотра политики</param>
        /// <param name="formatProvider">Поставщик форматов для генерации текста</param>
        public DlpPolicyItemViewModel(
            IDlpPolicy dlpPolicy,
            IDlpCategory parentCategory,
            IResourceProvider resourceProvider,
            IPolicySettingsManager policySettingsManager,
            IDlpPolicyPreviewViewModel policyPreviewViewModel,
            IFormatProvider formatProvider)
        {
            // The three services are stored before any property is set, because
            // GeneratePolicyCaption and GenerateNotificationReceiversList read them during
            // construction.
            _resourceProvider = resourceProvider;
            _policySettingsManager = policySettingsManager;
            _formatProvider = formatProvider;

            PolicyId = dlpPolicy.Id;
            PolicyName = dlpPolicy.Name;
            PolicyCaption = GeneratePolicyCaption(dlpPolicy);
            PolicyAction = dlpPolicy.DescribePolicyAction(resourceProvider);
            PolicySeverity = dlpPolicy.Severity;
            // The policy object itself is passed as the notification settings, so IDlpPolicy must
            // also be an IDlpNotificationSettings.
            NotificationReceivers = GenerateNotificationReceiversList(dlpPolicy);
            // Setting the mode raises change notifications for IsDisabledPolicy, IsBlockingPolicy
            // and IsDetectOnlyPolicy, so all three mode flags are refreshed together.
            PolicyWorkingType = GetPolicyWorkingType(dlpPolicy);
            _parentCategory = parentCategory;
            PolicyPreviewViewModel = policyPreviewViewModel;
        }

        #region Свойства

        /// <summary>
        /// Заголовок политики
        /// </summary>
        public string PolicyCaption
        {
            get { return _policyCaption; }
            set
            {
                _policyCaption = value;
                this.InvokePropertyChanged(() => PolicyCaption);
            }
        }

        /// <summary>
        /// Имя политики
        /// </summary>
        public string PolicyName
        {
            get { return _policyName; }
            set
            {
                _policyName = value;
                this.InvokePropertyChanged(() => PolicyName);
            }
        }

        /// <summary>
        /// Категоория, в которой находится данная политика
        /// </summary>
        public IDlpCategory Category => _parentCategory;

        /// <summary>
        /// Действие политики
        /// </summary>
        public string PolicyAction
        {
            get { return _policyAction; }
            set
            {
                _policyAction = value;
                this.InvokePropertyChanged(() => PolicyAction);
            }
        }

        /// <summary>
        /// Уровень критичности инцидентов этой политики
        /// </summary>
        public DlpIncidentSeverity PolicySeverity
        {
            get { return _policySeverity; }
            set
            {
                _policySeverity = value;
                this.InvokePropertyChanged(() => PolicySeverity);
            }
        }

        /// <summary>
        /// Список получателей уведомлений при срабатывании политик
        /// </summary>
        public string[] NotificationReceivers
        {
            get { return _notificationReceivers; }
            set
            {
                _notificationReceivers = value;
                this.InvokePropertyChanged(() => NotificationReceivers);
            }
        }

        /// <summary>
        /// Может ли политика быть удалена
        /// </summary>
        public bool CanBeRemoved => true;

        /// <summary>
        /// Тип рабочей политики
        /// </summary>
        public PolicyWorkingType PolicyWorkingType
        {
            get { return _policyWorkingType; }
            // Only the derived flags are announced, not PolicyWorkingType itself, so bindings must
            // target IsDisabledPolicy, IsBlockingPolicy or IsDetectOnlyPolicy to see changes.
            set
            {
                _policyWorkingType = value;
                this.InvokePropertyChanged(() => IsDisabledPolicy);
                this.InvokePropertyChanged(() => IsBlockingPolicy);
                this.InvokePropertyChanged(() => IsDetectOnlyPolicy);
            }
        }

        /// <summary>
        /// Является ли политика выключенной
        /// </summary>
        public bool IsDisabledPolicy => PolicyWorkingType == PolicyWorkingType.Disabled;

        /// <summary>
        /// Является ли политика политикой блокировки
        /// </summary>
        public bool IsBlockingPolicy => PolicyWorkingType == PolicyWorkingType.Block;

        /// <summary>
        /// Является ли политика политикой наблюдения
        /// </summary>
        public bool IsDetectOnlyPolicy => PolicyWorkingType == PolicyWorkingType.DetectOnly;

        /// <summary>
        /// Идентификатор политики
        /// </summary>
        internal Guid PolicyId { get; }

        /// <summary>
        /// Модель представления для предварительного просмотра политики
        /// </summary>
        public IDlpPolicyPreviewViewModel PolicyPreviewViewModel
        {
            get { return _policyPreviewViewModel; }
            set
            {
                _policyPreviewViewModel = value;
                this.InvokePropertyChanged(() => PolicyPreviewViewModel);
            }
        }

        #endregion

        /// <summary>
        /// Сгенерировать список получателей уведомлений по политике
        /// </summary>
        /// <param name="policyNotificationSettings">Настройки уведомления</param>
        /// <returns>Список получателей уведомлений по политике</returns>
        private string[] GenerateNotificationReceiversList(IDlpNotificationSettings policyNotificationSettings)
        {
            // Each recipient role is given as a one-item array of its localized label: security
            // officer, violator and manager. The combined list is then limited to 7 items, with
            // the resource and format providers used for any overflow text.
            return policyNotificationSettings.GetNotificationRecipients(
                new[] { _resourceProvider.GetString_DlpNotification_SendEmailNotificationToSecurityOfficer() },
                new[] { _resourceProvider.GetString_DlpPolicy_NotificationReceivers_Violator() },
                new[] { _resourceProvider.GetString_DlpPolicy_NotificationReceivers_Manager() })
                .CoerceItemsQuantity(_resourceProvider, _formatProvider, 7)
                .ToArray();
        }

        /// <summary>
        /// Сгенерировать название политики
        /// </summary>
        /// <param name="dlpPolicy">Политика</param>
        /// <returns>Название политики</returns>
        private string GeneratePolicyCaption(IDlpPolicy dlpPolicy)
            => _resourceProvider.GetString_DlpCategoriesAndPolicies_Policy(dlpPolicy.Name) +
               (dlpPolicy.Enabled ? string.Empty : $" ({_resourceProvider.GetString_DlpPolicyDescription_PolicyIsDisabled()})");

        /// <summary>
        /// Получить тип рабочей политики
        /// </summary>
        /// <param name="policy">Политика</param>
        /// <returns>Тип рабочей политики</returns>
        private static PolicyWorkingType GetPolicyWorkingType(IDlpPolicy policy)
        {
            // Enabled takes precedence over BlockObjects. A disabled policy is always Disabled
            // even if BlockObjects is set, so exactly one of the three mode flags is true.
            return policy.Enabled
                ? policy.BlockObjects
                    ? PolicyWorkingType.Block
                    : PolicyWorkingType.DetectOnly
                : PolicyWorkingType.Disabled;
        }

        #region Методы интерфейса IDlpCategoriesAndPoliciesTreeItemViewModel

        /// <summary>
        /// Редактирование
        /// </summary>
        public void Edit() => _policySettingsManager.AskToEditPolicy(PolicyId);

        /// <summary>
        /// Удаление
        /// </summary>
        public void Remove() => _policySettingsManager.AskToRemovePolicy(PolicyId);

        #endregion
    }
}
