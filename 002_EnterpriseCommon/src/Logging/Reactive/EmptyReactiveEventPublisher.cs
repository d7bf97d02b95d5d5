namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Publishes nothing: no reactive test watches the component.
    /// </summary>
    public sealed class EmptyReactiveEventPublisher<T> : IReactiveEventPublisher<T> where T : struct
    {
        public void Publish(T eventCode, params object[] parameters)
        {
        }
    }
}
