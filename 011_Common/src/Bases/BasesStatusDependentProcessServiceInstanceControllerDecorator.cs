using Enterprise.Common.Licensing;
using Enterprise.Common.Patterns.ObjectsPooling;
using Enterprise.Common.Services;
using Enterprise.Common.Services.ServiceProcessManagement;

namespace Common.Bases
{
    /// <summary>
    /// Process controller decorator. It's intended to use to wrap (decorate) an existing
    /// controller in order to handle reloading by BasesStatus - only reloads the service
    /// instance if bases are consistent, otherwise, it doesn't do anything.
    /// </summary>
    public sealed class BasesStatusDependentProcessServiceInstanceControllerDecorator : IProcessServiceInstanceController
    {
        private readonly IProcessServiceInstanceController _processServiceInstanceController;
        private readonly IBasesStatus _basesStatus;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="BasesStatusDependentProcessServiceInstanceControllerDecorator"/> class.
        /// </summary>
        /// <param name="processServiceInstanceController">
        /// A process service instance controller which functionality should be decorated.
        /// </param>
        /// <param name="basesStatus">Object that allows for checking bases' current status.</param>
        public BasesStatusDependentProcessServiceInstanceControllerDecorator(IProcessServiceInstanceController processServiceInstanceController, IBasesStatus basesStatus)
        {
            _processServiceInstanceController = processServiceInstanceController;
            _basesStatus = basesStatus;
        }

        /// <summary>Gets an access ticket for a pool of IProvider objects.</summary>
        /// <typeparam name="TResult">Type of action's result.</typeparam>
        public IObjectAccessTicket<IProvider, TResult> GetAccessTicket<TResult>()
        {
            // Access tickets pass straight through and do not depend on the bases' status.
            return _processServiceInstanceController.GetAccessTicket<TResult>();
        }

        /// <summary>Reloads the service instance if bases are consistent.</summary>
        /// <param name="stopProcessRudely">
        /// If true, the hosting process will be killed without giving a chance to the
        /// service to respond to issued Stop command.
        /// </param>
        public void Reload(bool stopProcessRudely = false)
        {
            // When the bases are inconsistent, the call returns silently. The caller gets no sign
            // that no reload happened, and stopProcessRudely is ignored.
            if (_basesStatus.AreBasesConsistent())
            {
                _processServiceInstanceController.Reload(stopProcessRudely);
            }
        }
    }
}
