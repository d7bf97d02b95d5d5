namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes items as rows of a CSV log; the header goes at the top of each new file.
    /// </summary>
    public interface ICsvDataLogger<in TCsvLoggingDataItem>
    {
        object Header { get; }

        void Write(TCsvLoggingDataItem entry);
    }
}
