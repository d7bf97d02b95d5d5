/*
 * Reports process memory in megabytes, narrowing the ProcessMemory value to int with an explicit
 * cast.
 */
namespace Enterprise.Common.ProcessUtils
{
    public sealed class ProcessMemoryUsageProvider : IProcessMemoryUsageProvider
    {
        public int GetConsumedMemorySizeInMegabytes()
        {
            return (int)ProcessMemory.GetUsedMemorySizeInMegabytes();
        }
    }
}
