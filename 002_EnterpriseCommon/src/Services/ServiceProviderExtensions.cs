using System;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// <see cref="IServiceProvider.GetService"/> typed by the service's contract.
    /// </summary>
    public static class ServiceProviderExtensions
    {
        public static T GetService<T>(this IServiceProvider serviceProvider)
        {
            return (T)serviceProvider.GetService(typeof(T));
        }
    }
}
