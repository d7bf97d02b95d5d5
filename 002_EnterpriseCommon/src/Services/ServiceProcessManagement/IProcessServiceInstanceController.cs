using Enterprise.Common.Patterns.ObjectsPooling;

namespace Enterprise.Common.Services.ServiceProcessManagement
{
    /// <summary>
    /// Controls the process that hosts an instance of a service.
    /// </summary>
    public interface IProcessServiceInstanceController
    {
        /// <summary>
        /// Gets an access ticket for a pool of <see cref="IProvider"/> objects.
        /// </summary>
        IObjectAccessTicket<IProvider, TResult> GetAccessTicket<TResult>();

        /// <summary>
        /// Restarts the service instance; with <paramref name="stopProcessRudely"/> its process is killed
        /// instead of being asked to stop.
        /// </summary>
        void Reload(bool stopProcessRudely = false);
    }
}
