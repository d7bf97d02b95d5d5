/*
 * Factory whose Create ignores the component name and logger and returns a new
 * EmptyReactiveEventPublisher for the requested event type.
 */
using Enterprise.Common.Logging;
using Enterprise.Common.Logging.Reactive;

namespace Common.Logging.Reactive
{
	public sealed class EmptyReactiveTestsEventPublisherFactory : IReactiveTestsEventPublisherFactory
	{
		#region IReactiveTestsEventPublisherFactory Members

		public IReactiveEventPublisher<T> Create<T>(string componentName, IComponentLogger componentLogger)
            where T : struct
		{
			return new EmptyReactiveEventPublisher<T>();
		}

		#endregion
	}
}
