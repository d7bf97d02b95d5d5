using System;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// Gives the services of a product process.
    /// </summary>
    public interface IProvider : IServiceProvider
    {
    }
}
