/*
 * Decorates an event riser. Before forwarding each event, it tags the event with the current
 * execution context under the "ECXT" attribute, but only if a context is defined.
 */
using Enterprise.Common.Aspects.Attributes;
using Enterprise.Common.Logging.ExecutionContext;

namespace Enterprise.Common.Logging.Reactive
{
    [NullIsOkForMembers]
    public class ExecutionContextAwareEventRiser : IEventRiser
    {
        private readonly IExecutionContextGetter _executionContextGetter;
        private readonly IEventRiser _eventRiser;

        public ExecutionContextAwareEventRiser(IEventRiser eventRiser, IExecutionContextGetter executionContextGetter)
        {
            _eventRiser = eventRiser;
            _executionContextGetter = executionContextGetter;
        }

        public void RiseEvent(ReactiveTestsEvent eventToRise)
        {
            if (_executionContextGetter.IsCurrentExecutionContextDefined)
            {
                // Adds to the caller's own event object, so the attribute is still there after
                // this call.
                eventToRise.EventDescriptor.Attributes.Add(new ReactiveTestsEventAttribute("ECXT", _executionContextGetter.GetCurrentExecutionContext()));
            }
            
            // With no context defined, the event is forwarded unchanged.
            _eventRiser.RiseEvent(eventToRise);
        }
    }
}
