using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes a component's messages to the console's error stream, a line each with the severity or the event
    /// type before the message; for the components that run before the product's logs are there.
    /// </summary>
    public sealed class ConsoleComponentLogger<T> : IComponentLogger<T> where T : struct
    {
        public void Write(EventSeverity severity, string eventMessage)
        {
            Console.Error.WriteLine(severity + ": " + eventMessage);
        }

        public void Write(string eventMessage, T eventType)
        {
            Console.Error.WriteLine(eventType + ": " + eventMessage);
        }
    }
}
