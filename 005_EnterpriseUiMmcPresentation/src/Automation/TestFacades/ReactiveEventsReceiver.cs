using System;

namespace Enterprise.Automation.TestFacades
{
    /// <summary>
    /// Receives the reactive events that the product's components publish, for the autotests to wait for. How
    /// they reach it is not in the copy; nothing here creates one.
    /// </summary>
    public abstract class ReactiveEventsReceiver
    {
        /// <summary>
        /// Returns once the component has raised the event.
        /// </summary>
        public abstract void WaitForReactiveEvent<T>(string componentName, T eventCode) where T : struct;

        /// <summary>
        /// Returns once the component has raised the event with the parameter; throws when it has not within the time.
        /// </summary>
        public abstract void WaitForReactiveEvent<T>(string componentName, T eventCode, string parameter, TimeSpan timeout) where T : struct;

        /// <summary>
        /// Waits for the event, raised in the execution context (any when null), and returns the data that it carries.
        /// </summary>
        public abstract object ReceiveDataThroughEvent<T>(T eventCode, TimeSpan timeout, string executionContext) where T : struct;
    }
}
