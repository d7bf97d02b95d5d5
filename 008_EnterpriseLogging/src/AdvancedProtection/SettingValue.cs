/*
 * A name and value pair handed to LogSettingChanged for recording.
 */
namespace Enterprise.Logging.AdvancedProtection
{
    public sealed class SettingValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
