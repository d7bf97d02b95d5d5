/*
 * Adds two events to the settings-change logging facility: antivirus protection enabled and
 * disabled, each for a named role.
 */
using Enterprise.Logging.AdvancedProtection;

namespace Common.Configuration
{
    public interface IAntivirusProtectionStateChangeLoggingFacility : ISettingsChangeLoggingFacility
    {
        void LogAntivirusProtectionEnabled(string roleName);
        void LogAntivirusProtectionDisabled(string roleName);
    }
}
