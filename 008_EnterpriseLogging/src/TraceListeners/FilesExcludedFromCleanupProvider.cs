/*
 * Returns the given install log file name together with its .zip name, the form LogFilesArchiver
 * produces, as names to keep during cleanup.
 */
namespace Enterprise.Logging.TraceListeners
{
    using Enterprise.Common;

    public static class FilesExcludedFromCleanupProvider
    {
        public static string[] GetFileNamesExcludedFromCleanup([NotNull] string installLogFileName)
        {
            return new[] { installLogFileName, installLogFileName + ".zip" };
        }
    }
}
