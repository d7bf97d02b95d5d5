using System;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// An event that reactive tests watch, described by its descriptor.
    /// </summary>
    [Serializable]
    public sealed class ReactiveTestsEvent
    {
        public ReactiveTestsEvent()
        {
            EventDescriptor = new ReactiveTestsEventDescriptor();
        }

        public ReactiveTestsEventDescriptor EventDescriptor { get; }
    }
}
