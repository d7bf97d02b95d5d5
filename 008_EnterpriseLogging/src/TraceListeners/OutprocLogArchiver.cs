/*
 * Archives logs in a separate process. It runs Enterprise.LogArchiver.exe from this assembly's
 * folder with the folder path in quotes, and Guard.CheckTrue gets the process output as its
 * message when the exit code is not zero.
 */
namespace Enterprise.Logging.TraceListeners
{
    using System.IO;
    using Enterprise.Common;
    using Enterprise.Common.Helpers;
    using Enterprise.Common.ProcessUtils;

    public class OutprocLogArchiver : ILogArchiver
    {
        public void ArchiveFilesNotInUse(string logsFolderPath)
        {
            ConsoleProcessExecutionResult result = ProcessUtils.ExecuteConsoleProcess(Path.Combine(PathHelper.GetExecutingAssemblyDirectoryFullPath(), "Enterprise.LogArchiver.exe"),
                "\"" + logsFolderPath + "\"");
            Guard.CheckTrue(result.ExitCode == 0, result.StandardOutput);
        }
    }
}
