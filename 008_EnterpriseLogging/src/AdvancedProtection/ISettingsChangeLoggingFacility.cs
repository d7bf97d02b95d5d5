/*
 * Contract for logging one changed setting, given as a name and value.
 */
namespace Enterprise.Logging.AdvancedProtection
{
    public interface ISettingsChangeLoggingFacility
    {
        void LogSettingChanged(SettingValue setting);
    }
}
