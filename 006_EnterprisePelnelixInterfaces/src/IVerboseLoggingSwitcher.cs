namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    /// Allows to switch verbose logging.
    /// </summary>
    public interface IVerboseLoggingSwitcher
    {
        /// <summary>
        /// memoryLogThreshold takes a PelnelixTraceLevel step between None = 0 and Any = 1000.
        /// </summary>
        void SetVerbosityLevel(PelnelixTraceLevel memoryLogThreshold, bool enableFullVerbosity);
    }
}
