using System;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// A named value that describes a reactive tests event.
    /// </summary>
    [Serializable]
    public sealed class ReactiveTestsEventAttribute
    {
        public ReactiveTestsEventAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
