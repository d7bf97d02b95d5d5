using System;

namespace Enterprise.Common.Services.Wcf
{
    /// <summary>
    /// Gives channels to a WCF service; disposing it closes them.
    /// </summary>
    public interface IWcfServiceWrapper<out TService> : IDisposable where TService : class
    {
        TService CreateChannel();
    }
}
