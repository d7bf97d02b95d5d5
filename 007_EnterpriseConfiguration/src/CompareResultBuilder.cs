namespace Enterprise.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    ///   Writes the differences found by <see cref="SubsetComparer" /> as readable text: one line a difference, under
    ///   the names of the scopes (properties, collection items) it was found in, each scope indented one step deeper.
    ///   A scope without differences writes nothing.
    /// </summary>
    public sealed class CompareResultBuilder
    {
        private const string Indent = "    ";

        private readonly StringBuilder _result = new StringBuilder();
        private readonly List<string> _scopes = new List<string>();
        private int _writtenScopesCount;

        /// <summary>
        ///   Opens a scope; its name is written before its first difference.
        /// </summary>
        public void ScopeStarted(string name)
        {
            _scopes.Add(name);
        }

        public void ScopeFinished()
        {
            _scopes.RemoveAt(_scopes.Count - 1);
            _writtenScopesCount = Math.Min(_writtenScopesCount, _scopes.Count);
        }

        /// <summary>
        ///   A simple value changed from <paramref name="left" /> (old) to <paramref name="right" /> (new).
        /// </summary>
        public void PrimitiveDifferenceDetected(object left, object right, Func<object, string> formatValue)
        {
            WriteLine(string.Format("\"{0}\" -> \"{1}\"", formatValue(left), formatValue(right)));
        }

        /// <summary>
        ///   A sensitive value changed; neither value is written.
        /// </summary>
        public void SensitiveDifferenceDetected()
        {
            WriteLine("sensitive information changed");
        }

        public void ElementsAdded(IEnumerable<ValueDescriber> elements)
        {
            WriteElements("Added:", elements);
        }

        public void ElementsDeleted(IEnumerable<ValueDescriber> elements)
        {
            WriteElements("Deleted:", elements);
        }

        /// <summary>
        ///   The differences written so far, empty when there are none.
        /// </summary>
        public string GetResult()
        {
            return _result.ToString();
        }

        private void WriteElements(string title, IEnumerable<ValueDescriber> elements)
        {
            WriteLine(title);
            foreach (ValueDescriber element in elements)
            {
                WriteValue(element, _scopes.Count + 1);
            }
        }

        private void WriteValue(ValueDescriber value, int depth)
        {
            bool hasName = !string.IsNullOrEmpty(value.Name);
            if (value.Parts == null)
            {
                WriteLine(hasName ? value.Name + ": " + value.SimpleValue : value.SimpleValue, depth);
                return;
            }

            // A part without a name of its own is listed one step under its owner only when the owner has a name.
            if (hasName)
            {
                WriteLine(value.Name + ":", depth);
            }
            foreach (ValueDescriber part in value.Parts)
            {
                WriteValue(part, hasName ? depth + 1 : depth);
            }
        }

        private void WriteLine(string text)
        {
            WriteLine(text, _scopes.Count);
        }

        private void WriteLine(string text, int depth)
        {
            for (; _writtenScopesCount < _scopes.Count; _writtenScopesCount++)
            {
                _result.Append(string.Concat(Enumerable.Repeat(Indent, _writtenScopesCount))).Append(_scopes[_writtenScopesCount]).AppendLine(":");
            }
            _result.Append(string.Concat(Enumerable.Repeat(Indent, depth))).AppendLine(text);
        }
    }
}
