/*
 * Exposes notification settings for editing by reading and writing straight through to the nested
 * sections of a shared DlpNotificationSettingsModel. It raises a change notification after each
 * write.
 */
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using PostSharp.Patterns.Contracts;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
    public sealed class DlpNotificationsSettingsViewModel : ViewModelBase
    {
        public DlpNotificationsSettingsViewModel([NotNull] Services.DlpNotificationSettingsModel notificationSettings)
        {
            _notificationSettings = notificationSettings;
        }

        public string SecurityOfficersEmails
        {
            get { return _notificationSettings.CommonNotificationSettings.SecurityOfficersEmails; }
            set
            {
                _notificationSettings.CommonNotificationSettings.SecurityOfficersEmails = value;
                InvokePropertyChanged(() => SecurityOfficersEmails);
            }
        }

        /// <summary>
        /// Maps onto the update section's NotifyAboutNewVendorCategories value. Changes land in the
        /// wrapped model at once, with no separate copy to commit or roll back.
        /// </summary>
        public bool NotifyAboutNewComplianceCategories
        {
            get { return _notificationSettings.UpdateNotificationSettings.NotifyAboutNewVendorCategories; }
            set
            {
                _notificationSettings.UpdateNotificationSettings.NotifyAboutNewVendorCategories = value;
                InvokePropertyChanged(() => NotifyAboutNewComplianceCategories);
            }
        }
                
        private readonly Services.DlpNotificationSettingsModel _notificationSettings;
    }
}
