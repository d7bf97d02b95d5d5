/*
 * Forces an upgrade pass whatever the stored versions say: every subset type counts as outdated
 * and a lower product version is reported, then each subset upgrader from the parameters runs in
 * order.
 */
using Enterprise.Common.Logging;

namespace Common.Configuration.ConfigurationVersioning
{
    public class ServerConfigurationExplicitUpgrader : ConfigurationUpgrader
    {
        public ServerConfigurationExplicitUpgrader(ConfigurationUpgraderParameters parameters) : base(parameters)
        {
        }

        public override bool SubsetIsOutdated(System.Type subsetType)
        {
            return true;
        }

        public override void UpgradeConfiguration()
        {
            foreach (var upgrader in Parameters.SubsetUpgraders)
            {
                // Upgraders that IsSubsetAlreadyUpgraded reports as done are logged and skipped
                // instead of being run again.
                if (IsSubsetAlreadyUpgraded(upgrader))
                {
                    Parameters.Logger.Write(EventSeverity.Warning, "Upgrader " + upgrader.GetType().Name + " will be skipped, because target subsets are upgraded already");
                    continue;
                }
                
                Parameters.Logger.Write(EventSeverity.Warning, "Executing upgrader " + upgrader.GetType().Name);
                upgrader.UpgradeSubset(this);
            }
        }

        /// <summary>
        /// Hard-coded true, like SubsetIsOutdated above.
        /// </summary>
        protected override bool DoesAnyProductVersionLessThanCurrent()
        {
            return true;
        }
    }
}
