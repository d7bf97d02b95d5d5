namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Makes the event publishers of the components.
    /// </summary>
    public interface IReactiveTestsEventPublisherFactory
    {
        IReactiveEventPublisher<T> Create<T>(string componentName, IComponentLogger componentLogger) where T : struct;
    }
}
