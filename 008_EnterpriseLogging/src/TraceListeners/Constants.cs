namespace Enterprise.Logging.TraceListeners
{
    /// <summary>
    /// Shared settings for trace listener files.
    /// </summary>
    public static class Constants
    {
        public const string ZipExtension = ".zip";
        public const int MaxOpenAttempsCount = 10000;
    }
}
