using System.Diagnostics;

namespace Enterprise.Common.ProcessUtils
{
    /// <summary>
    /// The memory that the current process uses.
    /// </summary>
    public static class ProcessMemory
    {
        private const double BytesInMegabyte = 1024 * 1024;

        /// <summary>
        /// The private memory of the current process, in megabytes.
        /// </summary>
        public static double GetUsedMemorySizeInMegabytes()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return process.PrivateMemorySize64 / BytesInMegabyte;
            }
        }
    }
}
