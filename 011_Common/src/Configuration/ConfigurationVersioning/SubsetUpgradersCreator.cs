namespace Common.Configuration.ConfigurationVersioning
{
    using global::Enterprise.Common;
    using global::Enterprise.Common.Localizing;
    using global::Enterprise.Configuration;

    using Common.Configuration.ConfigurationVersioning.SubsetUpgraders;

    /// <summary>
    /// Creator of <see cref="ISubsetUpgrader"/> objects. 
    /// </summary>
    public static class SubsetUpgradersCreator
    {
        #region Public Methods and Operators

        /// <summary>
        /// Creates the subset upgraders.
        /// </summary>
        /// <param name="upgraderTools">The tools for upgrading of subsets.</param>
        /// <param name="objectCreator">The object creator.</param>
        /// <param name="resourceProvider">The resource provider.</param>
        /// <param name="timeProvider">The time provider.</param>
        /// <returns>Array of subset upgrader</returns>
        public static ISubsetUpgrader[] CreateSubsetUpgraders(SubsetUpgraderTools upgraderTools, IObjectCreator objectCreator, IResourceProvider resourceProvider, ICurrentTimeProvider timeProvider)
        {
            // Order matters: the antispam blacklist upgrader fills the combined blocklist, and any
            // later upgrader touching the same subset would see its result. Each call builds fresh
            // upgrader instances that share the one tools object.
            return new ISubsetUpgrader[]
                       {
                           new DlpSpecialReceiversCategoryListUpgrader(upgraderTools, objectCreator),
                           new ProxyAuthenticationSettingsUpgrader(upgraderTools),
                           new ExchangeAuthenticationSettingsUpgrader(upgraderTools),
                           new NotificationsSettingsUpgrader(upgraderTools, objectCreator),
                           new TransportAntivirusActionSubjectPrefixSubsetUpgrader(resourceProvider, upgraderTools),
                           new AntispamBlacklistSettingsUpgrader(resourceProvider, upgraderTools, objectCreator, timeProvider),
                           new AntispamWhitelistSettingsUpgrader(resourceProvider, upgraderTools, objectCreator, timeProvider),
                       };
        }

        #endregion
    }
}
