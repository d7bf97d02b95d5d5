namespace Enterprise.Common.ProcessUtils
{
    public sealed class ProcessMemoryUsageProvider : IProcessMemoryUsageProvider
    {
        public int GetConsumedMemorySizeInMegabytes()
        {
            // The cast truncates any fractional megabytes.
            var processMemorySize = (int)ProcessMemory.GetUsedMemorySizeInMegabytes();
            return processMemorySize;
        }
    }
}
