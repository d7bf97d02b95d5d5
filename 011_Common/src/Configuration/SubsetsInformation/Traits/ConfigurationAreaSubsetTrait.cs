/*
 * Tags a subset with the ConfigurationArea it belongs to. Ready-made one-element trait arrays are
 * provided for each area, so a subset declaration can pass one directly as its trait list.
 * TraitsHelper.WhereBelongsToConfigurationArea reads this value and matches it against a requested
 * area through IsFlagSet.
 */
namespace Common.Configuration.SubsetsInformation.Traits
{
    using Enterprise.Configuration.SubsetTraits;

    using global::Configuration.SecurityForExchange.SubsetsClassification;

    public sealed class ConfigurationAreaSubsetTrait : ISubsetTrait
    {
        #region Well Known Traits

        /// <summary>
        /// Each array is a single static instance, reused by every subset declaration that
        /// references it.
        /// </summary>
        public static readonly ISubsetTrait[] MailboxProtection = new ISubsetTrait[] { new ConfigurationAreaSubsetTrait(ConfigurationArea.MailboxProtection) };

        public static readonly ISubsetTrait[] AntivirusProtectionExclusions = new ISubsetTrait[] { new ConfigurationAreaSubsetTrait(ConfigurationArea.AntivirusProtectionExclusions) };

        public static readonly ISubsetTrait[] Updates = new ISubsetTrait[] { new ConfigurationAreaSubsetTrait(ConfigurationArea.Updates) };

        public static readonly ISubsetTrait[] Logging = new ISubsetTrait[] { new ConfigurationAreaSubsetTrait(ConfigurationArea.Logging) };

        public static readonly ISubsetTrait[] Reports = new ISubsetTrait[] { new ConfigurationAreaSubsetTrait(ConfigurationArea.Reports) };

        public static readonly ISubsetTrait[] Notifications = new ISubsetTrait[] { new ConfigurationAreaSubsetTrait(ConfigurationArea.Notifications) };

        public static readonly ISubsetTrait[] Kernel = new ISubsetTrait[] { new ConfigurationAreaSubsetTrait(ConfigurationArea.Kernel) };
        #endregion

        /// <summary>
        /// Only the constructor assigns this field, so the area stays fixed once the trait is
        /// built.
        /// </summary>
        private ConfigurationArea _configurationArea;

        public ConfigurationAreaSubsetTrait(ConfigurationArea configurationArea)
        {
            ConfigurationArea = configurationArea;
        }

        /// <summary>
        /// The setter is private, so code outside the class can only read the area.
        /// </summary>
        public ConfigurationArea ConfigurationArea
        {
            get { return _configurationArea; }
            private set { _configurationArea = value; }
        }
    }
}
