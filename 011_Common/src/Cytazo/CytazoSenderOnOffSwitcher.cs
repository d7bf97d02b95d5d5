/*
 * Forwards the on/off decision of the shared switcher base to the sender infrastructure and uses
 * the default agreement and licensing subsets. The infrastructure comes from the delegate each
 * time the state is set.
 */
using System;
using Enterprise.AI.Interop;
using Enterprise.Configuration;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Cytazo
{
    public sealed class CytazoSenderOnOffSwitcher : RenviliaCytazoOnOffSwitcherBase
    {
        /// <summary>
        /// Resolved lazily: it is invoked only inside SetCytazoState.
        /// </summary>
        private readonly Func<CytazoSenderInfrastructure> _getCytazoSenderInfrastructure;

        public CytazoSenderOnOffSwitcher(Func<CytazoSenderInfrastructure> getCytazoSenderInfrastructure,
                                         IConfigurationLoader configurationLoader,
                                         IAfterSubsetUpdatedEventSource subsetUpdatedEventSource)

            : base(configurationLoader, subsetUpdatedEventSource)
        {
            _getCytazoSenderInfrastructure = getCytazoSenderInfrastructure;
        }

        protected override void SetCytazoState(bool enabled)
        {
            _getCytazoSenderInfrastructure.Invoke().SetCytazoState(enabled);
        }
    }
}
