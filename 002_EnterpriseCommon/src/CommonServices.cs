using System;
using Enterprise.Common.Localizing;

namespace Enterprise.Common
{
    /// <summary>
    /// The common services that most view models need together: the strings, the regional
    /// format and the current time.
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
