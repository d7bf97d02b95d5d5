/*
 * Checks TraceListenerFilter.Allow through a by-id filter that always gives the same answer, so
 * the severity threshold and the id check can be tested apart.
 */
using System.Linq;
using Enterprise.Common.Logging;
using Enterprise.Logging.ComponentLogging;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The filter in front of a trace listener: an event passes when its severity reaches the threshold and its id
    /// is allowed.
    /// </summary>
    public sealed class TraceListenerFilterTests
    {
        [Theory]
        [InlineData(EventSeverity.Verbose, "Verbose Information Warning Error Critical")]
        [InlineData(EventSeverity.Information, "Information Warning Error Critical")]
        [InlineData(EventSeverity.Warning, "Warning Error Critical")]
        [InlineData(EventSeverity.Error, "Error Critical")]
        [InlineData(EventSeverity.Critical, "Critical")]
        public void ASeverityThresholdPassesItsOwnSeverityAndTheMoreSevereOnes(EventSeverity threshold, string passing)
        {
            // The id filter always allows, so only the threshold decides.
            var filter = new TraceListenerFilter(new ByIdFilter(allow: true), threshold);

            // Severities are listed from least to most severe and Where keeps that order, so a
            // Warning threshold gives exactly "Warning Error Critical".
            Assert.Equal(passing, string.Join(" ", new[] { EventSeverity.Verbose, EventSeverity.Information, EventSeverity.Warning, EventSeverity.Error, EventSeverity.Critical }
                .Where(severity => filter.Allow(severity, 7))));
        }

        [Fact]
        public void AnEventWhoseIdIsRefusedDoesNotPassWhateverItsSeverity()
        {
            var filter = new TraceListenerFilter(new ByIdFilter(allow: false), EventSeverity.Verbose);

            // Even Critical under the lowest threshold is refused when the id is refused, so both
            // checks must pass.
            Assert.False(filter.Allow(EventSeverity.Critical, 7));
        }

        private sealed class ByIdFilter : IEventByIdFilter
        {
            private readonly bool _allow;

            public ByIdFilter(bool allow)
            {
                _allow = allow;
            }

            /// <summary>
            /// Ignores the id and returns the fixed answer.
            /// </summary>
            public bool Allow(int eventId) => _allow;
        }
    }
}
