/*
 * Supplies the shared CytazoOnOffSwitcherBase with two configuration-backed answers, whether the
 * agreement is accepted and the license functionality level, and leaves SetCytazoState to each
 * subclass. One constructor monitors the default pair of subsets. The other accepts a
 * caller-supplied list, which the antivirus switcher uses to add a third subset.
 */
using System;
using System.Collections.Generic;
using Configuration.SecurityForExchange.Licensing;
using Enterprise.Pelnelix.Interfaces.Licensing;
using Enterprise.Configuration;
using Enterprise.Configuration.Cytazo;
using Enterprise.Configuration.Subsets.Cytazo;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Cytazo
{
    public abstract class RenviliaCytazoOnOffSwitcherBase : CytazoOnOffSwitcherBase
    {
        /// <summary>
        /// Covers exactly the two subsets that the overrides below read.
        /// </summary>
        public static readonly IEnumerable<Type> MonitoredSubsetTypes =
            new[]
            {
                typeof(ICytazoAgreement5),
                typeof(ILicensingStatusSubset)
            };

        private readonly IConfigurationLoader _configurationLoader;        

        /// <summary>
        /// Chains to the other constructor with the default list.
        /// </summary>
        protected RenviliaCytazoOnOffSwitcherBase(IConfigurationLoader configurationLoader,
                                                  IAfterSubsetUpdatedEventSource subsetUpdatedEventSource)
            
                : this(configurationLoader, subsetUpdatedEventSource, MonitoredSubsetTypes)
        {
        }

        protected RenviliaCytazoOnOffSwitcherBase(IConfigurationLoader configurationLoader,
                                                 IAfterSubsetUpdatedEventSource subsetUpdatedEventSource,
                                                 IEnumerable<Type> monitoredSubsetTypes)
            : base(subsetUpdatedEventSource, monitoredSubsetTypes)            
        {
            _configurationLoader = configurationLoader;
        }

        /// <summary>
        /// The subset is loaded on every call, without caching, so a changed agreement is seen at
        /// once.
        /// </summary>
        protected override bool IsCytazoAgreementAccepted()
        {
            var cytazoAgreement = _configurationLoader.Load<ICytazoAgreement5>();
            return cytazoAgreement.IsCytazoAgreementAccepted;
        }        

        protected override FunctionalityLevel GetLicenseFunctionalityLevel()
        {
            // Also loaded per call, like the agreement.
            var licenseSubset = _configurationLoader.Load<ILicensingStatusSubset>();
            return licenseSubset.FunctionalityLevel;
        }

    }
}
