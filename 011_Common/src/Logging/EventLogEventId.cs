/*
 * Fixed numeric event log ids, numbered from 1000 upward; 1002 and 1003 are not assigned here.
 * These are compile-time constants, so callers inline their values, and changing one means
 * rebuilding every assembly that uses it. Two ids already collide in use, so a new id must not
 * reuse an existing number.
 */
namespace Common.Logging
{
    public static class EventLogEventId
    {
        public const int BasesOutdated = 1000;
        public const int MessageReport = 1001;
        public const int LicensingExpiration = 1004;
        public const int LicensingOutdated = 1005;
        public const int LicensingBlacklisted = 1006;
        public const int LicensingNotInstalled = 1007;
        public const int BasesUpToDate = 1008;
        public const int ModuleStatusChanged = 1009;
        public const int SqlStatusChanged = 1010;
        public const int UserTriedToRunScanningTask = 1011;
        public const int UserTriedToAbortScanningTask = 1012;
        public const int ScanningTaskIsStarted = 1013;
        public const int ScanningTaskIsStopped = 1014;
    }
}
