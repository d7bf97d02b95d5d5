/*
 * Keeps the security officers' email addresses as a single string setting.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpCommonNotificationSettingsSubset
    {
        string SecurityOfficersEmails { get; set; }
    }
}
