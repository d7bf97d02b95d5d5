/*
 * Stops a Windows service, then blocks the calling thread instead of returning.
 */
using System.ServiceProcess;
using System.Threading;
using Enterprise.Common.Aspects.Attributes;

namespace Enterprise.Common.Services
{
    [ConstructorArgumentsValidationAspect]
    public sealed class ServiceStopper : IStoppable
    {
        private readonly ServiceBase _service;

        public ServiceStopper([NotNull] ServiceBase service)
        {
            _service = service;
        }

        public void Stop()
        {
            _service.Stop();
            WaitDeath();
        }

        /// <summary>
        /// Sleeps for int.MaxValue milliseconds, about 24.8 days, so Stop does not return in
        /// practice.
        /// </summary>
        private static void WaitDeath() => Thread.Sleep(int.MaxValue);
    }
}
