namespace Enterprise.Logging.ComponentLogging
{
    /// <summary>
    /// Lets every event id pass, for listeners that filter by severity only.
    /// </summary>
    public sealed class AllowAllTraceByIdFilter : IEventByIdFilter
    {
        public bool Allow(int eventId) => true;
    }
}
