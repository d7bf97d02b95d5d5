/*
 * Applies the on/off decision of the shared switcher base to the antispam infrastructure and keeps
 * the base's default agreement and licensing subsets. The infrastructure is fetched from the
 * delegate at each state change.
 */
using System;
using Enterprise.Configuration;
using Enterprise.Configuration.UpdateNotifications;
using Exchange.Scanning.Antispam.Interop;

namespace Common.Cytazo
{
    public sealed class AntispamCytazoOnOffSwitcher : RenviliaCytazoOnOffSwitcherBase
    {
        /// <summary>
        /// Invoked once per SetCytazoState call and never in the constructor.
        /// </summary>
        private readonly Func<AntispamInfrastructure> _getAntispamInfrastructure;

        public AntispamCytazoOnOffSwitcher(Func<AntispamInfrastructure> getAntispamInfrastructure, 
                                         IConfigurationLoader configurationLoader,
                                         IAfterSubsetUpdatedEventSource subsetUpdatedEventSource)

            : base(configurationLoader, subsetUpdatedEventSource)
        {
            _getAntispamInfrastructure = getAntispamInfrastructure;
        }

        protected override void SetCytazoState(bool enabled)
        {
            _getAntispamInfrastructure.Invoke().SetCytazoState(enabled);
        }
    }
}
