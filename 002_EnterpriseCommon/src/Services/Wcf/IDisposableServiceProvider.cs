using System;

namespace Enterprise.Common.Services.Wcf
{
    /// <summary>
    /// Gives services, and releases what stands behind them when disposed.
    /// </summary>
    public interface IDisposableServiceProvider : IProvider, IDisposable
    {
    }
}
