namespace Enterprise.Common.PostMortemDebugging
{
    /// <summary>
    /// Writes out the log kept in memory.
    /// </summary>
    public interface IMemoryLogFlusher
    {
        void Flush();
    }
}
