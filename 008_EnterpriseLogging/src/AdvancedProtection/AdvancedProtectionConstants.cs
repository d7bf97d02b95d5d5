/*
 * Fixed result texts and the log file extension; the event factory and logging facility spell the
 * same result texts inline, so edits must match.
 */
namespace Enterprise.Logging.AdvancedProtection
{
    public static class AdvancedProtectionConstants
    {
        public const string Success = "Успешно";
        public const string Failure = "Неуспешно";
        public const string CanceledByUser = "Отменено пользователем";
        public const string LogFileExtension = ".fstec";
    }
}
