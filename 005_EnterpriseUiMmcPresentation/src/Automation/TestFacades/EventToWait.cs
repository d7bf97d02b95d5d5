using System;

namespace Enterprise.Automation.TestFacades
{
    /// <summary>
    /// A reactive event that a test waits for: its code and the component that raises it.
    /// </summary>
    public sealed class EventToWait
    {
        public EventToWait(Enum eventCode, string componentName)
        {
            EventCode = eventCode;
            ComponentName = componentName;
        }

        public Enum EventCode { get; private set; }

        public string ComponentName { get; private set; }
    }
}
