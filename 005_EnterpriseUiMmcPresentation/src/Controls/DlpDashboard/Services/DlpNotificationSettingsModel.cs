/*
 * Holds the common and the update DLP notification settings subsets together as one object. Both
 * are set once by the constructor and have private setters, so other code can read them but not
 * replace them. Null arguments are stored as given.
 */
using Enterprise.Configuration.Subsets.Dlp;
using JetBrains.Annotations;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.Services
{
    public class DlpNotificationSettingsModel
    {
        public DlpNotificationSettingsModel(IDlpCommonNotificationSettingsSubset commonNotificationSettings,
                                            IDlpUpdateNotificationSettingsSubset updateNotificationSettings)
        {
            CommonNotificationSettings = commonNotificationSettings;
            UpdateNotificationSettings = updateNotificationSettings;
        }

        /// <summary>
        /// ImplicitUseTargetFlags.WithMembers extends the implicit-use mark to the members of the
        /// returned subset.
        /// </summary>
        public IDlpCommonNotificationSettingsSubset CommonNotificationSettings { [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] get; private set; }

        public IDlpUpdateNotificationSettingsSubset UpdateNotificationSettings { [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)] get; private set; }
    }
}
