using System;

namespace Enterprise.Automation.TestFacades
{
    /// <summary>
    /// Waits for the reactive events that the product's components raise.
    /// </summary>
    public interface IEventWaiter
    {
        /// <summary>
        /// Returns once one of the events has been raised; throws when none is within the time.
        /// </summary>
        void WaitAnyEvent(EventToWait[] events, TimeSpan timeout);

        /// <summary>
        /// Returns once the component has raised the event in the execution context; throws when it has not within
        /// the time.
        /// </summary>
        void WaitEvent<T>(T eventCode, TimeSpan timeout, string componentName, string executionContext) where T : struct;
    }
}
