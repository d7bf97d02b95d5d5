namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    ///   Allows to read logs from <see cref="IPelnelixTracer"/> buffer.
    /// </summary>
    public interface IMemoryLogBufferReader
    {
        /// <summary>
        /// Read latest <paramref name="charsToRead"/> characters from memory log buffer.
        /// </summary>
        /// <param name="charsToRead">Number of chars to read.</param>
        /// <returns> The read string. </returns>
        string ReadLatestLogsFromBuffer(int charsToRead);
    }
}
