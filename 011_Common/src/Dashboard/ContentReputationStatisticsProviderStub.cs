using PostSharp.Patterns.Diagnostics;

namespace Common.Dashboard
{
    /// <summary>
    /// Stub provider that returns empty content reputation statistics.
    /// </summary>
    [Log(AttributeExclude = true)]
    public sealed class ContentReputationStatisticsProviderStub : IContentReputationStatisticsProvider
    {
        /// <summary>
        /// Gets the antispam statistics.
        /// </summary>
        /// <returns>Empty content reputation statistics.</returns>
        public ContentReputationStatistics GetContentReputationStatistics()
        {
            // A new instance each call, with both counts at zero, so callers can change it without
            // affecting later results.
            return new ContentReputationStatistics();
        }
    }
}
