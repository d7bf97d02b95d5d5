/*
 * Switches cloud permissions for the antivirus infrastructure and also reports whether UDS is in
 * use. Instead of the base's two-entry default, it passes its own list of three monitored subset
 * types, adding the common antivirus settings. Each state change sends both the enabled flag and a
 * freshly computed UDS flag. IsUdsEnabled loads the agreement, licensing and antivirus settings
 * subsets and leaves the decision to UdsEnabledChecker.UseUds.
 */
using System;
using System.Collections.Generic;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.Licensing;
using Enterprise.AmPDK.Interop;
using Enterprise.Configuration;
using Enterprise.Configuration.Cytazo;
using Enterprise.Configuration.Subsets.Cytazo;
using Enterprise.Scanning.Antivirus;
using Enterprise.Configuration.UpdateNotifications;

namespace Common.Cytazo
{
    public sealed class AntivirusCytazoOnOffSwitcher : RenviliaCytazoOnOffSwitcherBase, IAntivirusCytazoStatisticsEnabledChecker
    {
        /// <summary>
        /// Hides the base field of the same name. The third entry covers the antivirus settings
        /// that IsUdsEnabled reads.
        /// </summary>
        public static readonly IEnumerable<Type> MonitoredSubsetTypes =
            new Type[]
            {
                typeof(ICytazoAgreement5),
                typeof(ILicensingStatusSubset),
                typeof(ICommonAntivirusSettings2)
            };

        private readonly Func<AntivirusInfrastructure> _getAntivirusInfrastructure;
        /// <summary>
        /// Kept here because the base class holds its loader in a private field.
        /// </summary>
        private readonly IConfigurationLoader _configurationLoader;

        public AntivirusCytazoOnOffSwitcher(Func<AntivirusInfrastructure> getAntivirusInfrastructure,
                                         IConfigurationLoader configurationLoader,
                                         IAfterSubsetUpdatedEventSource subsetUpdatedEventSource)
            : base(configurationLoader, 
                   subsetUpdatedEventSource, 
                   MonitoredSubsetTypes)            
        {
            _getAntivirusInfrastructure = getAntivirusInfrastructure;
            _configurationLoader = configurationLoader;            
        }

        public bool IsUdsEnabled()
        {
            // All three subsets are loaded on every call, so the answer follows the current
            // configuration.
            var cytazoAgreement = _configurationLoader.Load<ICytazoAgreement5>();
            var licenseSubset = _configurationLoader.Load<ILicensingStatusSubset>();
            var antivirusSettings = _configurationLoader.Load<ICommonAntivirusSettings2>();
            var isUdsEnabled = UdsEnabledChecker.UseUds(cytazoAgreement, antivirusSettings, licenseSubset);
            return isUdsEnabled;
        }

        protected override void SetCytazoState(bool enabled)
        {            
            // The UDS flag is computed at the moment of the switch rather than cached from an
            // earlier call.
            _getAntivirusInfrastructure.Invoke().SetCytazoPermissions(enabled, IsUdsEnabled());
        }
    }
}
