namespace Common.Logging
{
    /// <summary>
    /// Watchdog service lifecycle events: start, stop and client connection.
    /// </summary>
    public enum WatchdogLifeCycleLoggerEvents
    {
        ServiceStart,
        ServiceStop,
        ClientConnected,
    }
}
