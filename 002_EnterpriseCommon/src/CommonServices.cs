using System;
using Enterprise.Common.Localizing;

namespace Enterprise.Common
{
    /// <summary>
    /// The services that most of the product's screens and components use together: its strings, the regional
    /// settings to format values with and the current time.
    /// </summary>
    public sealed class CommonServices
    {
        public CommonServices(IResourceProvider resourceProvider, IFormatProvider formatProvider, ICurrentTimeProvider currentTimeProvider)
        {
            ResourceProvider = resourceProvider;
            FormatProvider = formatProvider;
            CurrentTimeProvider = currentTimeProvider;
        }

        public IResourceProvider ResourceProvider { get; private set; }

        public IFormatProvider FormatProvider { get; private set; }

        public ICurrentTimeProvider CurrentTimeProvider { get; private set; }
    }
}
