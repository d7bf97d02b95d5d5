/*
 * Lets subclasses supply only WriteCore; the public Write forwards each event type and object to
 * it unchanged.
 */
namespace Common.Logging
{
    public abstract class ObjectLoggerBase<T> : IObjectLogger<T> where T : struct
    {
        protected abstract void WriteCore(T eventType, object eventObject);

        public void Write(T eventType, object eventObject)
        {
            WriteCore(eventType, eventObject);
        }
    }
}
