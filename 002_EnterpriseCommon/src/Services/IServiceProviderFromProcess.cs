using System;
using System.Diagnostics;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// Reaches the services that a started service process publishes.
    /// </summary>
    public interface IServiceProviderFromProcess
    {
        object GetService(Process process, Type serviceType);
    }
}
