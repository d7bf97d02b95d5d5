using System;
using System.IO;
using System.Threading;

namespace Enterprise.Common.IO
{
    /// <summary>
    /// File operations that return only once the file system shows their result.
    /// </summary>
    public static class SyncFileOperations
    {
        private static readonly TimeSpan DeleteWaitTimeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Deletes the file, if there is one, and waits until it is gone, so that a file can be made at
        /// the same path straight away.
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            File.Delete(path);

            DateTime deadline = DateTime.UtcNow + DeleteWaitTimeout;
            while (File.Exists(path))
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new IOException("The file " + path + " is still there after it was deleted.");
                }
                Thread.Sleep(10);
            }
        }
    }
}
