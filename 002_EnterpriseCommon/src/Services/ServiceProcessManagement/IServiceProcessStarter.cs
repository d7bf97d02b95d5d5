using System.Diagnostics;

namespace Enterprise.Common.Services.ServiceProcessManagement
{
    /// <summary>
    /// Starts the process of a service in two steps, so that handlers can be attached in between.
    /// </summary>
    public interface IServiceProcessStarter
    {
        /// <summary>
        /// Makes the process, not started yet.
        /// </summary>
        Process InitializeProcess();

        void Start(Process process);
    }
}
