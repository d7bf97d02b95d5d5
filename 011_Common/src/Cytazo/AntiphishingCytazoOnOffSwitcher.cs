/*
 * Passes the on/off decision of the shared switcher base to the antiphishing infrastructure, which
 * is obtained through the delegate each time the state changes. The base's default monitored
 * subsets, the agreement and licensing, apply here.
 */
using System;
using Enterprise.Antiphishing.Interop;
using Enterprise.Configuration;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Cytazo
{
    public sealed class AntiphishingCytazoOnOffSwitcher : RenviliaCytazoOnOffSwitcherBase
    {
        /// <summary>
        /// Not invoked in the constructor, so the infrastructure is resolved only when a state
        /// change arrives.
        /// </summary>
        private readonly Func<AntiphishingInfrastructure> _getAntiphishingInfrastructure;

        public AntiphishingCytazoOnOffSwitcher(Func<AntiphishingInfrastructure> getAntiphishingInfrastructure, 
                                            IConfigurationLoader configurationLoader,
                                            IAfterSubsetUpdatedEventSource subsetUpdatedEventSource)
            : base(configurationLoader, subsetUpdatedEventSource)                    
        {
            _getAntiphishingInfrastructure = getAntiphishingInfrastructure;
        }

        protected override void SetCytazoState(bool enabled)
        {
            // The flag is forwarded unchanged.
            _getAntiphishingInfrastructure.Invoke().SetCytazoState(enabled);
        }
    }
}
