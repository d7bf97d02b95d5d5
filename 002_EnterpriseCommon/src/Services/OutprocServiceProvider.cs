/*
 * Resolves services from a running process through an IServiceProviderFromProcess, handing over
 * the process with every request. The provider owns the process: the first Dispose kills it
 * through the IProcessKiller and then disposes the Process object. A shared DisposedObjectGuard
 * keeps disposal to a single run and is checked before each lookup.
 */
using System;
using System.Diagnostics;
using Enterprise.Common.Services.Wcf;

namespace Enterprise.Common.Services
{
    /// <summary>
    /// Gives the services of a started service process, and ends that process when disposed.
    /// </summary>
    public sealed class OutprocServiceProvider : IDisposableServiceProvider
    {
        private readonly Process _process;
        private readonly IServiceProviderFromProcess _serviceProviderFromProcess;
        private readonly IProcessKiller _processKiller;
        private readonly DisposedObjectGuard _disposedGuard;

        public OutprocServiceProvider(Process process, IServiceProviderFromProcess serviceProviderFromProcess, IProcessKiller processKiller)
        {
            _process = process;
            _serviceProviderFromProcess = serviceProviderFromProcess;
            _processKiller = processKiller;
            _disposedGuard = new DisposedObjectGuard(this, false);
        }

        public object GetService(Type serviceType)
        {
            // Checked before the lookup so that a request made after Dispose is stopped by the
            // guard and never reaches a killed process.
            _disposedGuard.CheckDisposedObjectAccess();
            return _serviceProviderFromProcess.GetService(_process, serviceType);
        }

        public void Dispose()
        {
            // DisposeOnce makes a second Dispose do nothing. The killer runs first because it
            // still needs the live Process object, which is disposed only afterwards.
            _disposedGuard.DisposeOnce(() =>
            {
                _processKiller.Kill(_process);
                _process.Dispose();
            });
        }
    }
}
