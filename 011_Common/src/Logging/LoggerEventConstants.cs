namespace Common.Logging
{
    /// <summary>
    /// Use this constants class when using logs which are not located in ESC Event Declarations project,
    /// because these constants should not be used in popular managed code.
    /// </summary>
    public static class LoggerEventConstants
    {
        /// <summary>
        /// Kept here for logs declared outside the shared event declarations.
        /// </summary>
        public const int DlpIncidentSendingToSoRequestedEventId = 16014;
    }
}
