using Enterprise.Common.Patterns;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes any value by its own ToString, and null as &lt;null&gt;.
    /// </summary>
    public sealed class TrivialObjectToStringConverter : IHandler<object, string>
    {
        public bool CanHandle(object input)
        {
            return true;
        }

        public string Handle(object input)
        {
            return input == null ? "<null>" : input.ToString();
        }
    }
}
