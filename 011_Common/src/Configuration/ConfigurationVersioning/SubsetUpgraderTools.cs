namespace Common.Configuration.ConfigurationVersioning
{
    using System;
    using System.Linq;

    using global::Enterprise.Common.Collections;
    using global::Enterprise.Common.Logging;
    using global::Enterprise.Configuration;
    using global::Enterprise.Configuration.ClientHolder.Interfaces;
    using global::Enterprise.Configuration.Storage;

    /// <summary>
    /// The utilities for upgrading subsets.
    /// </summary>
    public sealed class SubsetUpgraderTools
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private readonly IComponentLogger _logger;

        /// <summary>
        /// The subset serializer provider.
        /// </summary>
        private readonly IXmlSubsetSerializerProvider _subsetSerializerProvider;

        /// <summary>
        /// The default subset provider.
        /// </summary>
        private readonly IDefaultSubsetProvider _defaultSubsetProvider;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SubsetUpgraderTools"/> class.
        /// </summary>
        /// <param name="subsetSerializerProvider">The subset serializer provider.</param>
        /// <param name="defaultSubsetProvider">The default subset provider.</param>
        /// <param name="logger">The logger.</param>
        public SubsetUpgraderTools(
            IXmlSubsetSerializerProvider subsetSerializerProvider,
            IDefaultSubsetProvider defaultSubsetProvider,
            IComponentLogger logger)
        {
            // All three collaborators are used on every upgrade call and are not checked for null
            // here.
            this._logger = logger;
            this._subsetSerializerProvider = subsetSerializerProvider;
            this._defaultSubsetProvider = defaultSubsetProvider;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Upgrade the subsets if necessary.
        /// </summary>
        /// <typeparam name="TSourceSubset">
        /// The type of the source subset.
        /// </typeparam>
        /// <typeparam name="TDestinationSubset">
        /// The type of the destination subset.
        /// </typeparam>
        /// <param name="copyDataToDestinationSubset">
        /// The function which will copy the data from source to destination subset.
        /// </param>
        /// <param name="configurationUpgrader">
        /// The configuration upgrader.
        /// </param>
        public void UpgradeSubsetIfNecessary<TSourceSubset, TDestinationSubset>(
            Action<TSourceSubset, TDestinationSubset> copyDataToDestinationSubset,
            ConfigurationUpgrader configurationUpgrader)
        {
            // A destination that is not outdated is left untouched, so running the upgrade again
            // on current settings does nothing.
            if (!this.IsSubsetUpgradable<TDestinationSubset>(configurationUpgrader))
            {
                return;
            }

            // Loading the old subset happens only after the outdated check, so nothing is read
            // when no upgrade is due.
            var sourceSubset = configurationUpgrader.LoadPreviousVersionSubset<TSourceSubset>();

            // An old subset that still equals its defaults is skipped, so default values never
            // overwrite settings in the new version.
            if (this.IsSourceSubsetHasDefaultValue(sourceSubset))
            {
                return;
            }

            WriteUpdateInfo(typeof(TDestinationSubset));

            var destinationSubset = configurationUpgrader.LoadSubset<TDestinationSubset>();

            copyDataToDestinationSubset(sourceSubset, destinationSubset);
            // The audit login marks the saved subset as written by the upgrade rather than by a
            // user.
            AuditDataHolderHelper.CastSubsetToAuditDataHolder(destinationSubset).AuditDataUserLogin = "UpgradeFromPreviousVersion";

            // Each call saves on its own; two calls targeting the same destination subset load and
            // save it twice, and the second sees the first one's saved result only if the
            // upgrader's load returns it.
            configurationUpgrader.SaveSubset(destinationSubset);
        }

        /// <summary>
        /// Upgrade the subsets which were splitted if necessary.
        /// </summary>
        /// <typeparam name="TSourceSubset">
        /// The type of the source subset.
        /// </typeparam>
        /// <typeparam name="TDestinationSplittedSubset1">
        /// The type of 1st part of the splitted destination subset.
        /// </typeparam>
        /// <typeparam name="TDestinationSplittedSubset2">
        /// The type of 2nd part of the splitted destination subset.
        /// </typeparam>
        /// <param name="copyDataToDestinationSubset">
        /// The function which will copy the data from source to destination subset.
        /// </param>
        /// <param name="configurationUpgrader">
        /// The configuration upgrader.
        /// </param>
        public void UpgradeSplittedSubsetsIfNecessary<TSourceSubset, TDestinationSplittedSubset1, TDestinationSplittedSubset2>(
            Action<TSourceSubset, TDestinationSplittedSubset1, TDestinationSplittedSubset2> copyDataToDestinationSubset,
            ConfigurationUpgrader configurationUpgrader)
        {
            // Both split parts must be outdated; if either is current, neither is written, so the
            // two parts are never left half upgraded.
            if (!this.IsSubsetUpgradable<TDestinationSplittedSubset1>(configurationUpgrader) ||
                !this.IsSubsetUpgradable<TDestinationSplittedSubset2>(configurationUpgrader))
            {
                return;
            }

            var sourceSubset = configurationUpgrader.LoadPreviousVersionSubset<TSourceSubset>();

            if (this.IsSourceSubsetHasDefaultValue(sourceSubset))
            {
                return;
            }

            WriteUpdateInfo(typeof(TDestinationSplittedSubset1), typeof(TDestinationSplittedSubset2));

            // Both parts are loaded before copying because the copy action fills them together
            // from one source.
            var destinationSubset1 = configurationUpgrader.LoadSubset<TDestinationSplittedSubset1>();
            var destinationSubset2 = configurationUpgrader.LoadSubset<TDestinationSplittedSubset2>();

            copyDataToDestinationSubset(sourceSubset, destinationSubset1, destinationSubset2);

            // Unlike the single-subset path, no audit login is set on the split destinations.
            configurationUpgrader.SaveSubset(destinationSubset1);
            configurationUpgrader.SaveSubset(destinationSubset2);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the update info.
        /// </summary>
        /// <param name="subsetTypes">
        /// The subset types.
        /// </param>
        private void WriteUpdateInfo(params Type[] subsetTypes)
        {
            // Single and multiple type cases differ only in the wording of the log line; with two
            // types the names are joined, for example "A, B".
            if (subsetTypes.Length == 1)
            {
                this._logger.WriteInformation(string.Format("Subset {0} will be updated during configuration upgrading.", subsetTypes[0].Name));
            }
            else
            {
                var subsetNames = subsetTypes.JoinToString(", ", type => type.Name);
                this._logger.WriteInformation(string.Format("Subsets {0} will be updated during configuration upgrading.", subsetNames));
            }
        }

        /// <summary>
        /// Determines whether source subset has default value.
        /// </summary>
        /// <typeparam name="TSourceSubset">
        /// The type of the source subset.
        /// </typeparam>
        /// <param name="sourceSubset">
        /// The source subset.
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        private bool IsSourceSubsetHasDefaultValue<TSourceSubset>(TSourceSubset sourceSubset)
        {
            // The comparison is made against the source type's own defaults, using the generic
            // type rather than the runtime type of the object.
            if (this._subsetSerializerProvider.IsSubsetDefault(this._defaultSubsetProvider, sourceSubset, typeof(TSourceSubset)))
            {
                this._logger.WriteVerbose(string.Format("Subset {0} is not upgraded because it has default content.", sourceSubset));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the subset is upgradable.
        /// </summary>
        /// <typeparam name="TSubset">
        /// The subset type.
        /// </typeparam>
        /// <param name="upgrader">
        /// The upgrader.
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        private bool IsSubsetUpgradable<TSubset>(ConfigurationUpgrader upgrader)
        {
            var subsetType = typeof(TSubset);
            // Outdated status is asked of the configuration upgrader for the destination type
            // only.
            if (!upgrader.SubsetIsOutdated(typeof(TSubset)))
            {
                this._logger.WriteVerbose(string.Format("Subset {0} is not upgradable because it is not outdated.", subsetType));
                return false;
            }

            return true;
        }

        #endregion
    }
}
