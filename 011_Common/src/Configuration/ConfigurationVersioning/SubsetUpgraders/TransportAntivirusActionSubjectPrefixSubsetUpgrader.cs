/*
 * Moves the transport antivirus subject prefixes to the second version of the subset. The
 * infected, corrupted and protected values are copied from the old subset, and the new
 * external-infected setting is given initial values.
 */
using System;
using Configuration.SecurityForExchange.Antivirus;
using Enterprise.Common.Localizing;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders
{
    public class TransportAntivirusActionSubjectPrefixSubsetUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgraderTools;
        private readonly IResourceProvider _resourceProvider;

        public TransportAntivirusActionSubjectPrefixSubsetUpgrader(IResourceProvider resourceProvider, SubsetUpgraderTools upgraderTools)
        {
            _upgraderTools = upgraderTools;
            _resourceProvider = resourceProvider;
        }

        public Type[] DestinationSubsets
        {
            get { return new[] { typeof(ITransportAntivirusActionSubjectPrefixSubset2) }; }
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgraderTools.UpgradeSubsetIfNecessary<ITransportAntivirusActionSubjectPrefixSubset, ITransportAntivirusActionSubjectPrefixSubset2>(
                (oldSubset, newSubset) =>
                    {
                        newSubset.Infected = oldSubset.Infected;
                        newSubset.Corrupted = oldSubset.Corrupted;
                        newSubset.Protected = oldSubset.Protected;
                        // Nothing is read from the old subset for the external-infected setting.
                        // It starts with prefixing turned off, while its prefix text is still
                        // preset to the localized clean-subject string. InfectedForExternal is
                        // used without a null check, so the new subset must already hold that
                        // object.
                        newSubset.InfectedForExternal.AddSubjectPrefix = false;
                        newSubset.InfectedForExternal.SubjectPrefix = _resourceProvider.GetString_Antivirus_Infected_CleanSubjectPrefix();
                    }, configurationUpgrader);
        }
    }
}
