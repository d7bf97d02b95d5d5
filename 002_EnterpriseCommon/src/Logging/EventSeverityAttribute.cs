using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// The severity with which the event that a member of an events enum stands for is logged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EventSeverityAttribute : Attribute
    {
        public EventSeverityAttribute(EventSeverity severity)
        {
            Severity = severity;
        }

        public EventSeverity Severity { get; private set; }
    }
}
