/*
 * Archives the log files in a folder that are not currently in use.
 */
namespace Enterprise.Logging.TraceListeners
{
    public interface ILogArchiver
    {
        void ArchiveFilesNotInUse(string logsFolderPath);
    }
}
