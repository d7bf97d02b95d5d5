using System;

namespace Enterprise.Common.Aop
{
    /// <summary>
    /// Puts aspects around a service: the result implements the service's interface and runs them around each
    /// call.
    /// </summary>
    public interface IAspectApplier
    {
        /// <summary>
        /// Returns a proxy of <paramref name="service"/> that implements <paramref name="serviceInterface"/>.
        /// </summary>
        object Apply(Type serviceInterface, object service);
    }
}
