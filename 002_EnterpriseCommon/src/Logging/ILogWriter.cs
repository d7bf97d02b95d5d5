namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes plain text lines to a log.
    /// </summary>
    public interface ILogWriter
    {
        void Write(string message);
    }
}
