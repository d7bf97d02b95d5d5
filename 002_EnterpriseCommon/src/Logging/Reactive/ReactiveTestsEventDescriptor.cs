using System;
using System.Collections.Generic;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// What describes a reactive tests event: its attributes, in the order they were added.
    /// </summary>
    [Serializable]
    public sealed class ReactiveTestsEventDescriptor
    {
        public ReactiveTestsEventDescriptor()
        {
            Attributes = new List<ReactiveTestsEventAttribute>();
        }

        public IList<ReactiveTestsEventAttribute> Attributes { get; }
    }
}
