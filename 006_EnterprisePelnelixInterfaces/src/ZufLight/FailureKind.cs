namespace Enterprise.Pelnelix.Interfaces.ZufLight
{
    /// <summary>
    /// Possible failure kind in the failed module or event which should be reported
    /// </summary>
    public enum FailureKind
    {
        /// <summary>
        /// Crash
        /// </summary>
        Crash = 0,

        /// <summary>
        /// Hang
        /// </summary>
        Hang = 1,

        /// <summary>
        /// Long start
        /// </summary>
        LongStart = 2,

        /// <summary>
        /// Long shutdown
        /// </summary>
        LongShutdown = 3,

        /// <summary>
        /// Memory usage limit exceeded
        /// </summary>
        MemoryUsageLimitExceeded = 4,

        /// <summary>
        /// Product settings
        /// </summary>
        ProductSettings = 100,

        /// <summary>
        /// VSAPI information
        /// </summary>
        VsapiInfo = 101,

        /// <summary>
        /// SQL engine operates in cache mode
        /// </summary>
        SqlCacheMode = 102,

        /// <summary>
        /// SQL engine is idle
        /// </summary>
        SqlIdleMode = 103
    }
}
