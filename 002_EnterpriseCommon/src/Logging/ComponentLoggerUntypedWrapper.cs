namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Gives an untyped logger the typed interface: typed events go out with the severity given for them.
    /// </summary>
    public class ComponentLoggerUntypedWrapper<T> : IComponentLogger<T> where T : struct
    {
        private readonly IComponentLogger _wrappedLogger;
        private readonly EventSeverity _eventTypeSeverity;

        public ComponentLoggerUntypedWrapper(IComponentLogger wrappedLogger, EventSeverity eventTypeSeverity)
        {
            _wrappedLogger = wrappedLogger;
            _eventTypeSeverity = eventTypeSeverity;
        }

        public virtual void Write(string eventMessage, T eventType)
        {
            _wrappedLogger.Write(_eventTypeSeverity, eventMessage);
        }

        public virtual void Write(EventSeverity severity, string eventMessage)
        {
            _wrappedLogger.Write(severity, eventMessage);
        }
    }
}
