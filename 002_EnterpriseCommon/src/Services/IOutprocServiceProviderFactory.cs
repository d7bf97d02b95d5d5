/*
 * Creates an outproc service provider that is disposable, so its owner must dispose it.
 */
namespace Enterprise.Common.Services
{
    using Enterprise.Common.Services.Wcf;

    public interface IOutprocServiceProviderFactory
    {
        IDisposableServiceProvider CreateOutprocService();
    }
}
