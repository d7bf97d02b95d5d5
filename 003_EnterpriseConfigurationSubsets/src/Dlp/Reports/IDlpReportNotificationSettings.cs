/*
 * Report recipients: the extra e-mail addresses from the base interface, plus optionally the
 * security officer.
 */
using Enterprise.Configuration.Subsets.Notifications;

namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface IDlpReportNotificationSettings : IAdditionalEmailAddressesSettings
    {
        bool SendToSecurityOfficer { get; set; }
    }
}
