using System;
using System.Collections;
using System.Linq;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// The header lines of a log file: the text of each header object, a line each, read when the text is asked for.
    /// </summary>
    public sealed class LogHeadersAggregator
    {
        private readonly IEnumerable _logHeaders;

        public LogHeadersAggregator(IEnumerable logHeaders)
        {
            _logHeaders = logHeaders;
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, _logHeaders.Cast<object>());
        }
    }
}
