using System.Collections;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.Patterns;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes a sequence (other than a string) as its items in brackets: [1, 2, 3]; a null item as &lt;null&gt;.
    /// </summary>
    public sealed class EnumerableToStringConverter : IHandler<object, string>
    {
        public bool CanHandle(object input)
        {
            return input is IEnumerable && !(input is string);
        }

        public string Handle(object input)
        {
            var items = ((IEnumerable)input).Cast<object>().Select(item => item == null ? "<null>" : item.ToString());
            return "[" + items.JoinToString(", ") + "]";
        }
    }
}
