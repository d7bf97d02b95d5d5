/*
 * Holds component names for reactive tests. Because they are const, their values are compiled into
 * callers, so changing one requires recompiling every user.
 */
namespace Common
{
    public static class ReactiveTestsComponentNames
    {
        public const string Antispam = "Antispam";
        public const string UiMmc = "UiMmc";
        public const string Piw = "Piw";
        public const string Antiphishing = "Antiphishing";
        public const string AntivirusEws = "AntivirusEws";
        public const string Updater = "Updater";
        public const string Watchdog = "Watchdog";
    }
}
