namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A logger of one component: every message goes out with its severity.
    /// </summary>
    public interface IComponentLogger
    {
        void Write(EventSeverity severity, string eventMessage);
    }
}
