/*
 * Adds recipient switches on top of the additional-email-address settings: whether to notify at
 * all, and whether to notify the security officer, the violator or the manager.
 */
using Enterprise.Configuration.Subsets.Notifications;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpNotificationSettings: IAdditionalEmailAddressesSettings
    {
        bool SendNotification { get; set; }
        bool SendToSecurityOfficer { get; set; }
        bool SendToViolator { get; set; }
        bool SendToManager { get; set; }
    }
}
