/*
 * Connects the base switcher to the updater by sending each requested on/off state to the updater
 * infrastructure.
 */
using System;
using Enterprise.Configuration;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.UpdaterPDK.AI.Interop;

namespace Common.Cytazo
{
    public sealed class UpdaterCytazoOnOffSwitcher : RenviliaCytazoOnOffSwitcherBase
    {
        /// <summary>
        /// This is a factory, not an instance, so the infrastructure is looked up only when a state
        /// change arrives, not at construction.
        /// </summary>
        private readonly Func<IUpdaterInfrastructure> _getUpdaterInfrastructure;

        public UpdaterCytazoOnOffSwitcher(
            Func<IUpdaterInfrastructure> getUpdaterInfrastructure,
            IConfigurationLoader configurationLoader,
            IAfterSubsetUpdatedEventSource subsetUpdatedEventSource)
            : base(configurationLoader, subsetUpdatedEventSource)
        {
            _getUpdaterInfrastructure = getUpdaterInfrastructure;
        }

        protected override void SetCytazoState(bool enabled)
        {
            // Each call asks the factory again, so the current infrastructure object receives the
            // state.
            _getUpdaterInfrastructure().SetCytazoState(enabled);
        }
    }
}
