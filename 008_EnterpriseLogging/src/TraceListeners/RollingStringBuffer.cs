namespace Enterprise.Logging.TraceListeners
{
    using System.Collections.Generic;

    /// <summary>
    /// Keeps the last messages of the process in memory, where a dump of the process shows them;
    /// the oldest message goes when the buffer is full.
    /// </summary>
    public static class RollingStringBuffer
    {
        public const int Capacity = 1000;

        public static void AddMessage(string message)
        {
            lock (Messages)
            {
                if (Messages.Count == Capacity)
                {
                    Messages.Dequeue();
                }
                Messages.Enqueue(message);
            }
        }

        private static readonly Queue<string> Messages = new Queue<string>(Capacity);
    }
}
