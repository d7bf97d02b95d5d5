namespace Enterprise.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    ///   A value described for a reader: a name with either one simple value or the described parts of the value.
    /// </summary>
    public sealed class ValueDescriber
    {
        public string Name { get; set; }

        public string SimpleValue { get; set; }

        public IEnumerable<ValueDescriber> Parts { get; set; }
    }
}
