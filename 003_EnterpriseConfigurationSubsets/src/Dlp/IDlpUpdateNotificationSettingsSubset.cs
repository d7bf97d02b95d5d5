/*
 * Holds one switch that controls notifications about new vendor categories.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpUpdateNotificationSettingsSubset
    {
        bool NotifyAboutNewVendorCategories { get; set; }
    }
}
