namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Publishes a component's events, with their parameters, to the reactive tests that watch them.
    /// </summary>
    public interface IReactiveEventPublisher<in T> where T : struct
    {
        void Publish(T eventCode, params object[] parameters);
    }
}
