namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Raises the events that reactive tests watch.
    /// </summary>
    public interface IEventRiser
    {
        void RiseEvent(ReactiveTestsEvent eventToRise);
    }
}
