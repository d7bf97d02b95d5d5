namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes messages meant for support.
    /// </summary>
    public interface ISupportInformationLogger
    {
        void Log(string message);
    }
}
