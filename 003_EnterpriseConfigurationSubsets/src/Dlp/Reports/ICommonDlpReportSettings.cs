/*
 * Report settings shared by incidents-based and KPI tasks: notification recipients.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Reports
{
    public interface ICommonDlpReportSettings
    {
        IDlpReportNotificationSettings NotificationSettings { get; set; }
    }
}
