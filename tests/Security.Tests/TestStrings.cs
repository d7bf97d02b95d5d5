using Enterprise.Common.Localizing;

namespace Security.Tests
{
    /// <summary>
    /// The product's strings as their names behind a prefix ("text of " unless the test gives another), so that a
    /// test sees which string was used.
    /// </summary>
    internal sealed class TestStrings : IResourceProvider
    {
        private readonly string _prefix;

        public TestStrings(string prefix = "text of ")
        {
            _prefix = prefix;
        }

        public string GetString(string name) => _prefix + name;
    }
}
