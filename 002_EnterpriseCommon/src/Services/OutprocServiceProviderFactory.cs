/*
 * Creates an out-of-process service provider. It starts a service process, wraps it in an
 * OutprocServiceProvider, and wraps that in a WrappingServiceProvider that uses the aspect
 * applier. The OutprocServiceProvider also gets the component that obtains a provider from the
 * process and the process killer. Each call starts a separate process.
 */
using Enterprise.Common.Aop;
using Enterprise.Common.Aspects.Attributes;
using Enterprise.Common.Services.ServiceProcessManagement;
using Enterprise.Common.Services.Wcf;

namespace Enterprise.Common.Services
{
    [ConstructorCalledOnlyOnceAspect]
    public sealed class OutprocServiceProviderFactory : IOutprocServiceProviderFactory
    {
        private readonly IServiceProcessStarter _serviceProcessStarter;
        private readonly IServiceProviderFromProcess _serviceProviderFromProcess;
        private readonly IAspectApplier _aspectApplier;
        private readonly IProcessKiller _processKiller;

        public OutprocServiceProviderFactory(
            IServiceProcessStarter serviceProcessStarter, 
            IServiceProviderFromProcess serviceProviderFromProcess, 
            IAspectApplier aspectApplier,
            IProcessKiller processKiller)
        {
            _serviceProcessStarter = serviceProcessStarter;
            _serviceProviderFromProcess = serviceProviderFromProcess;
            _aspectApplier = aspectApplier;
            _processKiller = processKiller;
        }

        public IDisposableServiceProvider CreateOutprocService()
        {
            // Actions.DoNothing is attached to the process's Exited event through the starter
            // extension, so an exit triggers nothing here.
            var process = _serviceProcessStarter.Start(Actions.DoNothing);
            var serviceProvider = new OutprocServiceProvider(process, _serviceProviderFromProcess, _processKiller);
            // The aspect-applying wrapper is outermost, so callers reach the process-backed
            // provider only through it.
            return new WrappingServiceProvider(serviceProvider, _aspectApplier);
        }
    }
}
