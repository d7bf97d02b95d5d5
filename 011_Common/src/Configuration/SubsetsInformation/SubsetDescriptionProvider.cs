/*
 * Builds the fixed catalogue that pairs each configuration subset interface type with the traits
 * that describe it. The method first creates small trait arrays for group access levels, storage
 * location, globality, product-version matching and configuration area, and combines some of them
 * into composite arrays. It then returns one SubsetDescription per interface type, each built from
 * the type and several of these arrays. Most entries also get a one-item audit-name sequence from
 * one of two private iterator helpers. Where an interface appears next to a higher-numbered
 * version, the lower one carries ObsoleteSubsetTrait and the higher one carries the watchable
 * audit trait.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Configuration.SubsetsInformation.Traits;
using Enterprise.Configuration.SubsetTraits;
using Enterprise.Configuration.Subsets.AdvancedProtection;
using Enterprise.Configuration.Subsets.DeploymentInformation;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Enterprise.Configuration.Subsets.Licensing;
using Enterprise.Configuration.Subsets.Logging;
using Enterprise.Configuration.Subsets.Logging.Obsolete;
using Enterprise.Configuration.Subsets.Miscellaneous;
using Enterprise.Configuration.Subsets.Cytazo;
using Enterprise.Configuration.Subsets.Subsets;
using Enterprise.Configuration.Subsets.Ui.Mmc;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;
using Enterprise.Configuration.Subsets.Ui.Mmc.Presentation;
using Enterprise.Configuration.Subsets.Updates;
using Enterprise.Configuration.Subsets.Bvt;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antispam.Engine;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.AttachmentFiltering;
using Configuration.SecurityForExchange.Backup;
using Configuration.SecurityForExchange.Diagnostics;
using Configuration.SecurityForExchange.Dlp;
using Configuration.SecurityForExchange.ExchangeAuthentication;
using Configuration.SecurityForExchange.ExchangeServer;
using Configuration.SecurityForExchange.ExchangeWebServices;
using Configuration.SecurityForExchange.Licensing;
using Configuration.SecurityForExchange.Notifications;
using Configuration.SecurityForExchange.Profiles;
using Configuration.SecurityForExchange.Statistics;
using Configuration.SecurityForExchange.SubsetsClassification;
using Configuration.SecurityForExchange.Updates;

namespace Common.Configuration.SubsetsInformation
{
    /// <summary>
    /// The only member this class adds to its base is the GetSubsetDescriptions override; the two
    /// private helpers below exist to feed it audit-name sequences.
    /// </summary>
    public sealed class SubsetDescriptionProvider : SubsetDescriptionProviderBase
    {
        /// <summary>
        /// Every call builds new trait objects and a new array, so no trait instance is reused from
        /// one call to the next. Within one call, the same local array object is passed to many
        /// descriptions. Traits come in three kinds: role access (SecuritySubsetTrait with a group
        /// name and level), placement (storage, globality, registry, version) and audit naming.
        /// Each description gets its own mix by listing several arrays after the type. An entry
        /// that lists only a storage array, such as the per-user UI subsets, gets no group access
        /// trait at all.
        /// </summary>
        protected override IEnumerable<SubsetDescription> GetSubsetDescriptions()
        {
            #region Common traits

            // Role traits are keyed by group name strings, so a misspelt name grants nothing to
            // the intended group. This one gives read access to "Renvilia Administrators" and is also
            // used on its own for password subsets.
            ISubsetTrait[] observer = { new SecuritySubsetTrait("Renvilia Administrators", SubsetAccessLevel.Read) };
            // "Renvilia Security Officers" is a different group from "Renvilia AV Security Officers" used
            // below. This array gives the former read-only access and is attached mostly to DLP
            // subsets.
            ISubsetTrait[] securityOfficersReadonly = { new SecuritySubsetTrait("Renvilia Security Officers", SubsetAccessLevel.Read) };
            // This array is used by exactly one description, the diagnostics subset. There it adds
            // read access for the watchdog service group on top of basicAudited.
            ISubsetTrait[] watchdog = { new SecuritySubsetTrait("Renvilia Watchdog Service", SubsetAccessLevel.Read) };
            // Gives read access to two groups, AV Operators and AV Security Officers, and is used
            // only on the two report schedule subsets. Those two entries carry no write trait for
            // any group. The same group name literals are repeated in several arrays in this
            // method, so renaming a group means editing every copy.
            ISubsetTrait[] basicConfigurers = { new SecuritySubsetTrait("Renvilia AV Operators", SubsetAccessLevel.Read), new SecuritySubsetTrait("Renvilia AV Security Officers", SubsetAccessLevel.Read) };
            // Its only use is as the second half of basicAudited. Every description that lists
            // basicAudited therefore gives write access to the AV Security Officers group.
            ISubsetTrait[] securityOfficersReadwrite = { new SecuritySubsetTrait("Renvilia AV Security Officers", SubsetAccessLevel.Write) };
            // Write access for the same group that securityOfficersReadonly grants read to. This
            // array appears on exactly one description, the deployment information entry. That
            // entry also lists basicAudited and configurationWriteAccessTrait, so three groups get
            // write access there and the Administrators group gets read.
            ISubsetTrait[] securityOfficersWriteAccessTrait = { new SecuritySubsetTrait("Renvilia Security Officers", SubsetAccessLevel.Write) };
            // Write access for the AV Operators group. It is listed together with basicAudited on
            // entries such as email sending, licensing data, the profiles list, server product
            // installations and report storage. On those entries both AV groups can write and the
            // Administrators group can read.
            ISubsetTrait[] configurationWriteAccessTrait = { new SecuritySubsetTrait("Renvilia AV Operators", SubsetAccessLevel.Write) };
            // Read access for "Renvilia Administrators" followed by write access for "Renvilia AV Security
            // Officers". ToArray materializes the concatenation once, so the many descriptions
            // sharing this array do not re-run the lazy Concat.
            ISubsetTrait[] basicAudited = observer.Concat(securityOfficersReadwrite).ToArray();

            // Despite its name, this array holds ObsoleteSubsetTrait and no access trait. It marks
            // superseded interface versions, for example ILoggerSettingsSubset next to
            // ILoggerSettingsSubset2 and INotificationListSubset next to INotificationListSubset3.
            // Those older entries get no audit-name trait.
            ISubsetTrait[] basicObserver = { new ObsoleteSubsetTrait() };
            // Cluster storage trait. It reaches descriptions only through the
            // clusterConfigurationSubsetsModifiersTrait array and its area-tagged variant, never
            // directly.
            ISubsetTrait[] clusterStorage = { new ClusterStoredSubsetTrait() };
            // File storage trait. It is the most widely listed storage array, and it is also built
            // into configurationSubsetsModifiersTrait and antivirusQuarantineConfigurersTrait.
            ISubsetTrait[] fileStorage = { new FileStoredSubsetTrait() };
            // Per-user file storage. Every entry that lists this array lists nothing else: the
            // console view, filter and chart preference subsets.
            ISubsetTrait[] userSpecificFileStorage = { new UserSpecificFileStoredSubsetTrait() };
            // Profile storage trait. It is never listed alone but only inside the three composite
            // arrays built further down.
            ISubsetTrait[] profileStorage = { new ProfileStoredSubsetTrait() };
            // Explicit storage trait. It is used for group-expanded exclusion lists, server
            // information, web services, storages, clustering mode, diagnostics and the
            // centralized or statistics DLP subsets.
            ISubsetTrait[] explicitStorage = { new ExplicitlyStoredSubsetTrait() };

            // GlobalSubsetTrait is used mostly on DLP settings and category lists, and also on the
            // profiles list and the global product version subset.
            ISubsetTrait[] componentGlobality = { new GlobalSubsetTrait() };
            // IdentifiableSubsetTrait is listed on per-item subsets whose global list counterpart
            // uses componentGlobalityList. Examples are IExchangeStoreProtectionState2 beside
            // IGlobalExchangeStoreStates2 and IBasesDistributionSettings beside
            // IBasesDistributionSettingsGlobal.
            ISubsetTrait[] componentIdentifiability = { new IdentifiableSubsetTrait() };
            // GlobalListSubsetTrait is the list side of those pairs. In this method it is paired
            // with IdentifiableSubsetTrait on four sibling subsets: store states, bases
            // distribution, server product installations and report schedules.
            ISubsetTrait[] componentGlobalityList = { new GlobalListSubsetTrait() };

            // Despite its name, this array holds BigListSubsetTrait. It is listed on exactly two
            // descriptions, the antispam whitelist and blacklist settings.
            ISubsetTrait[] serviceRestartTrait = { new BigListSubsetTrait() };
            // Listed on one description only, the report storage registry subset.
            ISubsetTrait[] saveVerboseLoggingTrait = { new SaveVerboseLoggingSubsetTrait() };

            // InstallerGeneratedSubsetTrait goes on the database configurations, deployment
            // information, installation identity, DLP management server and server product
            // installation subsets.
            ISubsetTrait[] installerTrait = { new InstallerGeneratedSubsetTrait() };
            // Goes on the advanced protection and advanced logging subsets, the licensing
            // debugging and status subsets, and the three centralized DLP category lists.
            ISubsetTrait[] externalComponentsTrait = { new ExternalSubsetTrait() };

            // the trait is specially written for RENVILIA role based access, changes here must be also replicated to ruleset code
            ISubsetTrait[] securityOfficersRenviliaTrait =
            {
                new SecurityOfficersSubsetTrait(),
                new SecuritySubsetTrait("Renvilia Security Officers", SubsetAccessLevel.Write)
            };

            // Despite the variable name, the trait is SqlStoredDlpSubsetTrait. It is used on
            // exactly one description, the ready report subset, which lists no other storage
            // trait.
            ISubsetTrait[] dlpUpdatedCategoriesTrait = { new SqlStoredDlpSubsetTrait() };

            // Each doubled backslash in these literals is one path separator, so the key paths are
            // passed in their runtime form. The first key is shared by the external components
            // logger folder subset and the product folders subset.
            ISubsetTrait[] externalComponentsRegistryTrait = { new RegistryStoredSubsetTrait("SOFTWARE\\Daldario Lab\\Daldario Security for Microsoft Exchange Server") };
            // This registry path is used only for IVsapiSubset, which also gets the mailbox
            // protection area and basicAudited.
            ISubsetTrait[] productRegistryTrait = { new RegistryStoredSubsetTrait("System\\CurrentControlSet\\Services\\MSExchangeIS\\VirusScan") };

            // The two version arrays differ only in the boolean passed to the constructor. The
            // true form goes on most DLP subsets, the DLP database configuration, the DLP
            // management server and IServerProductInstallation3.
            ISubsetTrait[] productEqualVersionTrait = { new ProductVersionSpecificSubsetTrait(true) };
            // The false form appears once, on IServerProductInstallationList2. Its per-item
            // sibling IServerProductInstallation3 carries the true form.
            ISubsetTrait[] productDifferentVersionTrait = { new ProductVersionSpecificSubsetTrait(false) };

            // Traced in order, the input sequence has four traits: file storage, profile storage,
            // read for Administrators and write for AV Security Officers. A mailbox protection
            // area trait is passed as the second argument, and ToArray fixes the result. Every
            // transport antivirus, antispam, antiphishing, reputation and attachment filtering
            // entry receives this same array, so changing it changes all of them at once.
            ISubsetTrait[] antivirusQuarantineConfigurersTrait = TraitsHelper.Concat(fileStorage.Concat(profileStorage).Concat(basicAudited), new ConfigurationAreaSubsetTrait(ConfigurationArea.MailboxProtection)).ToArray();
            // Profile storage followed by file storage. It has no area and no access traits, so
            // entries that use it list basicAudited and any area separately, as the antispam
            // updater task does.
            ISubsetTrait[] configurationSubsetsModifiersTrait = profileStorage.Concat(fileStorage).ToArray();
            // Profile storage followed by cluster storage. It is the array most entries use for
            // clustered settings, often followed by an explicit ConfigurationAreaSubsetTrait
            // member such as Logging, Updates or Notifications.
            ISubsetTrait[] clusterConfigurationSubsetsModifiersTrait = profileStorage.Concat(clusterStorage).ToArray();
            // This name differs from the one above only by its trailing s, yet it also carries the
            // Antivirus area. The traced content is profile storage, cluster storage, then the
            // antivirus area trait. The mailbox antivirus action and VSAPI scanning entries depend
            // on that area, so swapping the two names silently moves an entry to a different area.
            ISubsetTrait[] clusterConfigurationSubsetsModifiersTraits = TraitsHelper.Concat(clusterConfigurationSubsetsModifiersTrait, new ConfigurationAreaSubsetTrait(ConfigurationArea.Antivirus)).ToArray();
            #endregion

            // The element type is inferred from the entries, so every element has to be a
            // SubsetDescription for this implicitly typed array to compile. Entries are grouped by
            // feature under section comments. Each interface type appears once in this array.
            return new[]
            {
                //// Filtering //////////////////////////////////////
                new SubsetDescription(
                    typeof(IAntivirusExclusionSettings3), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.AntivirusProtectionExclusions, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntivirusExclusionSettings)),
                new SubsetDescription(
                    typeof(ITransportAntivirusActionSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.TransportAntivirusActionSettings)),
                new SubsetDescription(
                    typeof(ITransportAntivirusActionSubjectPrefixSubset), antivirusQuarantineConfigurersTrait,
                    basicObserver),
                new SubsetDescription(
                    typeof(ITransportAntivirusActionSubjectPrefixSubset2), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.TransportAntivirusActionSubjectPrefixSubset)),
                new SubsetDescription(
                    typeof(ITransportAntivirusGeneralSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.TransportAntivirusGeneralSettings)),
                new SubsetDescription(
                    typeof(IAntispamActionSettings2), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamActionSettings)),
                new SubsetDescription(
                    typeof(IAntispamGeneralSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamGeneralSettings)),
                new SubsetDescription(
                    typeof(IAntispamAdvancedSettings2), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamAdvancedSettings)),
                new SubsetDescription(
                    typeof(IAntispamPerformanceSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamPerformanceSettings)),
                new SubsetDescription(
                    typeof(IAntispamDnsBlacklistSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamDnsBlacklistSettings)),
                new SubsetDescription(
                    typeof(IAntispamEmailBlacklistSettings), antivirusQuarantineConfigurersTrait,
                    basicObserver),
                new SubsetDescription(
                    typeof(IAntispamEmailWhitelistSettings), antivirusQuarantineConfigurersTrait,
                    basicObserver),
                new SubsetDescription(
                    typeof(IAntispamWhitelistSettings), antivirusQuarantineConfigurersTrait, serviceRestartTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamWhitelistSettings)),
                new SubsetDescription(
                    typeof(IAntispamIpBlacklistSettings), antivirusQuarantineConfigurersTrait,
                    basicObserver),
                new SubsetDescription(
                    typeof(IAntispamIpWhitelistSettings), antivirusQuarantineConfigurersTrait,
                    basicObserver),
                new SubsetDescription(
                    typeof(IAntispamBlacklistSettings), antivirusQuarantineConfigurersTrait, serviceRestartTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamBlacklistSettings)),
                new SubsetDescription(
                    typeof(IAntispamSpamUrlRealtimeBlocklistSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamSpamUrlRealtimeBlocklistSettings)),
                new SubsetDescription(
                    typeof(IAntispamUserScanExclusions3), antivirusQuarantineConfigurersTrait,
                    basicObserver),
                new SubsetDescription(
                    typeof(IAntiphishingSettings2), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntiphishingSettings)),
                new SubsetDescription(
                    typeof(ICytazoConnectionSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.CytazoConnectionSettings)),
                new SubsetDescription(
                    typeof(IMoebiusSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.MoebiusSettings)),
                new SubsetDescription(
                    typeof(IContentReputationSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ContentReputationSettings)),
                new SubsetDescription(
                    typeof(IAttachmentFilteringSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AttachmentFilteringSettings)),
                new SubsetDescription(
                    typeof(IAttachmentFilteringExcludedFileMasksSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AttachmentFilteringExcludedFileMasksSettings)),
                new SubsetDescription(
                    typeof(IAttachmentFilteringSenderWhiteListSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AttachmentFilteringSenderWhiteListSettings)),
                new SubsetDescription(
                    typeof(IAttachmentFilteringRecipientWhiteListSettings), antivirusQuarantineConfigurersTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AttachmentFilteringRecipientWhiteListSettings)),
                new SubsetDescription(
                    typeof(IMessageHeadersWriteSettings), fileStorage),
                new SubsetDescription(
                    typeof(IGroupExpandedAttachmentFilteringRecipientScanExclusions), explicitStorage),
                new SubsetDescription(
                    typeof(IGroupExpandedAttachmentFilteringSenderScanExclusions), explicitStorage),
                new SubsetDescription(
                    typeof(IMailboxAntivirusActionSettings), clusterConfigurationSubsetsModifiersTraits, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.MailboxAntivirusActionSettings)),
                new SubsetDescription(
                    typeof(IGlobalExchangeStoreStates2), componentGlobalityList, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.GlobalExchangeStoreStates)),
                new SubsetDescription(
                    typeof(IExchangeStoreProtectionState2), componentIdentifiability, basicAudited),
                new SubsetDescription(
                    typeof(IVsapiBackgroundScanningLowerAgeLimitSettings), clusterConfigurationSubsetsModifiersTraits, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.VsapiBackgroundScanningLowerAgeLimitSettings)),
                new SubsetDescription(
                    typeof(IVsapiBackgroundScanningScheduleSettings), clusterConfigurationSubsetsModifiersTraits, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.VsapiBackgroundScanningScheduleSettings)),

                new SubsetDescription(
                    typeof(IVsapiScanningSettings2), clusterConfigurationSubsetsModifiersTraits, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.VsapiScanningSettings)),
                new SubsetDescription(
                    typeof(IVsapiScanningSettings), clusterConfigurationSubsetsModifiersTraits, basicAudited, basicObserver),


                //// Logger /////////////////////////////////////////
                new SubsetDescription(
                    typeof(ILoggerSettingsSubset2), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Logging, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.LoggerSettingsSubset)),
                new SubsetDescription(
                    typeof(ILoggerSettingsSubset), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Logging, basicAudited,
                    basicObserver),
                new SubsetDescription(
                    typeof(ILoggerSettings), clusterConfigurationSubsetsModifiersTrait, basicObserver),
                new SubsetDescription(
                    typeof(ILoggerFolderSettingsSubset), fileStorage, ConfigurationAreaSubsetTrait.Logging,
                    basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.LoggerFolderSettingsSubset)),
                new SubsetDescription(
                    typeof(IExternalComponentsLoggerFolderSettingsSubset), externalComponentsRegistryTrait),

                //// Antivirus Updater //////////////////////////////
                new SubsetDescription(
                    typeof(IAntivirusUpdaterTaskSubset2), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Updates, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntivirusUpdaterTaskSubset)),
                new SubsetDescription(
                    typeof(IAntispamUpdaterTaskSubset), configurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Updates, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AntispamUpdaterTaskSubset)),

                //// Updater connection settings
                new SubsetDescription(
                    typeof(IUpdaterConnectionSettingsSubset2), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Updates, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.UpdaterConnectionSettingsSubset)),

                //// Notifications //////////////////////////////////
                new SubsetDescription(
                    typeof(IEmailSendingSettingsSubset), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Notifications, basicAudited, configurationWriteAccessTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.EmailSendingSettingsSubset)),
                new SubsetDescription(
                    typeof(INotificationListSubset), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Notifications, basicAudited,
                    basicObserver),
                new SubsetDescription(
                    typeof(INotificationListSubset2), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Notifications, basicAudited,
                    basicObserver),
                new SubsetDescription(
                    typeof(INotificationListSubset3), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Notifications, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.NotificationListSubset)),

                // Database info
                new SubsetDescription(
                    typeof(IBackendDatabaseConfiguration), installerTrait, fileStorage, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.BackendDatabaseConfiguration)),

                //// Kernel /////////////////////////////////////////
                new SubsetDescription(
                    typeof(IAdvancedProtectionSubset), fileStorage, ConfigurationAreaSubsetTrait.Kernel, basicAudited, externalComponentsTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AdvancedProtectionSubset)),
                new SubsetDescription(
                    typeof(IAdvancedLoggingSettingsSubset), fileStorage, ConfigurationAreaSubsetTrait.Kernel, basicAudited, externalComponentsTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.AdvancedLoggingSettingsSubset)),

                //// Dlp ////////////////////////////////////////////
                new SubsetDescription(
                    typeof(IDlpDatabaseConfiguration), componentGlobality, basicAudited, installerTrait, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpDatabaseConfiguration)),

                //// Proxy //////////////////////////////////////////
                new SubsetDescription(
                    typeof(IProxySettings), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Kernel, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ProxySettings)),

                //// BaseUpdater ////////////////////////////////////
                new SubsetDescription(
                    typeof(IBasesDistributionSettingsGlobal), componentGlobalityList, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.BasesDistributionSettingsGlobal)),
                new SubsetDescription(
                    typeof(IBasesDistributionSettings), componentIdentifiability, basicAudited),


                // Connection Settings ======= //
                new SubsetDescription(
                    typeof(IBasesDistributionConnectionSettings), fileStorage, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.BasesDistributionConnectionSettings)),

                new SubsetDescription(
                    typeof(IBasesDistributionProxyAuthenticationLoginSubset), fileStorage, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.BasesDistributionProxyAuthenticationLoginSubset)),

                new SubsetDescription(
                    typeof(IBasesDistributionProxyAuthenticationPasswordSubset), fileStorage, observer,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.BasesDistributionProxyAuthenticationPasswordSubset)),

                new SubsetDescription(
                    typeof(IBasesDistributionProxyAuthenticationSettings), fileStorage, observer,
                    basicObserver),

                new SubsetDescription(
                    typeof(IBasesDistributionProxySettings), fileStorage, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.BasesDistributionProxySettings)),

                //// Backup /////////////////////////////////////////
                new SubsetDescription(
                    typeof(IBackupConfigurationSubset2), fileStorage, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.BackupConfigurationSubset)),
                new SubsetDescription(
                    typeof(IServerInformationSubset), explicitStorage, basicAudited, configurationWriteAccessTrait),

                // Licensing =============================================== //
                new SubsetDescription(
                    typeof(ILicensingDataSubset), clusterConfigurationSubsetsModifiersTrait, basicAudited, configurationWriteAccessTrait),

                new SubsetDescription(
                    typeof(IDlpLicensingDataSubset), clusterConfigurationSubsetsModifiersTrait, basicAudited, configurationWriteAccessTrait),

                new SubsetDescription(
                    typeof(ILicensingSubset), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.Notifications, basicAudited,
                    basicObserver),

                new SubsetDescription(
                    typeof(IRenviliaDeploymentInformation), installerTrait, fileStorage, securityOfficersWriteAccessTrait, basicAudited, configurationWriteAccessTrait),

                //// RoleBasedView //////////////////////////////////
                new SubsetDescription(
                    typeof(IActiveDirectoryDomainControllerSubset), fileStorage, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ActiveDirectoryDomainControllerSubset)),
                new SubsetDescription(
                    typeof(IRootPaneSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IConnectedServerDetailsList), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IDlpFiltersSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IBackupViewAspectSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IAntispamWhitelistViewAspectSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IAntispamBlacklistViewAspectSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IUserFiltersListsForAllServersSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IUserFiltersListSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(ISendClaimNotSpamSettingsSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IMmcLoggerSubset), userSpecificFileStorage),

                //// Misc ///////////////////////////////////////////
                new SubsetDescription(
                    typeof(IAntivirusUpdateStatusSubset), fileStorage, basicAudited),
                new SubsetDescription(
                    typeof(IInstallationIdentitySubset), installerTrait, fileStorage, basicAudited),

                // Authentication ========================================== //
                new SubsetDescription(
                    typeof(IExchangeAuthenticationLoginSubset), clusterConfigurationSubsetsModifiersTrait, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ExchangeAuthenticationLoginSubset)),

                new SubsetDescription(
                    typeof(IExchangeAuthenticationPasswordSubset), clusterConfigurationSubsetsModifiersTrait, observer,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ExchangeAuthenticationPasswordSubset)),

                new SubsetDescription(
                    typeof(IExchangeAuthenticationSettings), clusterConfigurationSubsetsModifiersTrait, observer,
                    basicObserver),
                new SubsetDescription(
                    typeof(IExchangeWebServicesSubset), explicitStorage, basicAudited),

                new SubsetDescription(
                    typeof(IVsapiVersionSettings), fileStorage, basicAudited),

                new SubsetDescription(
                    typeof(IAntispamUpdateStatusSubset), fileStorage, basicAudited),

                // Exchange access clients
                new SubsetDescription(
                    typeof(IStoragesSubset), explicitStorage, basicAudited),

                // Audit ------------------------------------------------------
                new SubsetDescription(
                    typeof(IProductVersionSubsetClustered), clusterConfigurationSubsetsModifiersTrait, basicAudited),
                new SubsetDescription(
                    typeof(IProductVersionSubsetLocal), fileStorage, basicAudited),

                // Audit ------------------------------------------------------
                new SubsetDescription(
                    typeof(IAntivirusUpdaterTransactionSubset), fileStorage, basicAudited),
                new SubsetDescription(
                    typeof(IAntispamUpdaterTransactionSubset), fileStorage, basicAudited),

                //// Misc ///////////////////////////////////////////
                new SubsetDescription(
                    typeof(IProxyAuthenticationLoginSubset), clusterConfigurationSubsetsModifiersTrait, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ProxyAuthenticationLoginSubset)),

                new SubsetDescription(
                    typeof(IProxyAuthenticationPasswordSubset), clusterConfigurationSubsetsModifiersTrait, observer,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ProxyAuthenticationPasswordSubset)),

                new SubsetDescription(
                    typeof(IProxyAuthenticationSettings), clusterConfigurationSubsetsModifiersTrait, basicObserver,
                    observer),

                new SubsetDescription(
                    typeof(ICytazoAgreement5), configurationSubsetsModifiersTrait, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.CytazoAgreement)),

                new SubsetDescription(
                    typeof(IGroupExpandedAntivirusUserScanExclusions), explicitStorage, basicAudited),

                new SubsetDescription(
                    typeof(IGroupExpandedAntispamUserScanExclusions), explicitStorage, basicAudited),

                new SubsetDescription(
                    typeof(IGroupExpandedAntispamMassMailReceiversWhitelistSubset), explicitStorage, basicAudited),

                new SubsetDescription(
                    typeof(IMailboxClusteringModeSubset), explicitStorage, basicAudited),

                // Debugging ------------------------------------------------------
                new SubsetDescription(
                    typeof(IDebuggingSettings), fileStorage, basicAudited),
                new SubsetDescription(
                    typeof(IRenviliaDebuggingSettings), fileStorage, basicAudited),

                // Loging ------------------------------------------------------
                new SubsetDescription(
                    typeof(ILicensingDebuggingSettingsSubset), fileStorage, basicAudited, externalComponentsTrait),

                new SubsetDescription(
                    typeof(ICrossAutoTestStateSubset), fileStorage),

                // BvT ------------------------------------------------------
                new SubsetDescription(
                    typeof(IBasesDistributionUpdateStatusSubset), fileStorage, basicAudited),

                // Profile ------------------------------------------------------
                new SubsetDescription(
                    typeof(IProfileSettings), fileStorage, basicAudited),
                new SubsetDescription(
                    typeof(IProfilesListSubset), componentGlobality, basicAudited, configurationWriteAccessTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.ProfilesListSubset)),
                new SubsetDescription(
                    typeof(IServerProductInstallation3), componentIdentifiability, installerTrait, basicAudited,
                    productEqualVersionTrait, configurationWriteAccessTrait),
                new SubsetDescription(
                    typeof(IServerProductInstallationList2), componentGlobalityList, installerTrait, basicAudited,
                    securityOfficersReadonly, productDifferentVersionTrait, configurationWriteAccessTrait),
                new SubsetDescription(
                    typeof(IProductVersionSubsetProfile), configurationSubsetsModifiersTrait, basicAudited),
                new SubsetDescription(
                    typeof(IProductVersionSubsetGlobal), componentGlobality, basicAudited),

                // Statistics ------------------------------------------------
                new SubsetDescription(
                    typeof(IReportStorageRegistrySubset3), fileStorage, saveVerboseLoggingTrait, basicAudited, configurationWriteAccessTrait),

                // Reporting ----------------------------------------------------
                new SubsetDescription(
                    typeof(IRenviliaReportGenerationTaskScheduleSettingsSubset), componentIdentifiability, ConfigurationAreaSubsetTrait.Reports,
                    observer, basicConfigurers),
                new SubsetDescription(
                    typeof(IGlobalRenviliaReportGenerationTaskScheduleSettingsSubset), componentGlobalityList, observer, basicConfigurers,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.GlobalRenviliaReportGenerationTaskScheduleSettingsSubset)),

                new SubsetDescription(
                    typeof(IProfileCentralizationSubset), explicitStorage, securityOfficersReadonly, basicAudited, configurationWriteAccessTrait),

                // Vsapi ======================================================
                new SubsetDescription(
                    typeof(IVsapiSubset), productRegistryTrait, ConfigurationAreaSubsetTrait.MailboxProtection, basicAudited),

                // Various --------------------------------------------------
                new SubsetDescription(
                    typeof(IProductFolders), externalComponentsRegistryTrait, basicAudited),

                new SubsetDescription(
                    typeof(ICommonAntivirusSettings2), clusterConfigurationSubsetsModifiersTrait, ConfigurationAreaSubsetTrait.AntivirusProtectionExclusions, basicAudited,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.CommonAntivirusSettings)),

                new SubsetDescription(
                    typeof(IRenviliaDiagnosticsSubset), explicitStorage, basicAudited, watchdog),

                new SubsetDescription(
                    typeof(IDlpScanningSettings), componentGlobality, basicAudited, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpScanningSettings)),

                new SubsetDescription(
                    typeof(IDlpPolicySubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpPolicySubset)),

                new SubsetDescription(
                    typeof(IDlpSdfLocalCategoryListSubset), fileStorage, securityOfficersReadonly, productEqualVersionTrait),
                new SubsetDescription(
                    typeof(IDlpQuoteFingerprintingLocalCategoryListSubset), fileStorage, securityOfficersReadonly, productEqualVersionTrait),
                new SubsetDescription(
                    typeof(IDlpTemplateFingerprintingLocalCategoryListSubset), fileStorage, securityOfficersReadonly, productEqualVersionTrait),

                new SubsetDescription(
                    typeof(IDlpIncidentsStoredColumnSettingsListSubset), userSpecificFileStorage),

                new SubsetDescription(
                    typeof(IDlpKeywordsCategoryListSubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpKeywordsCategoryListSubset)),

                new SubsetDescription(
                    typeof(IDlpSpecialReceiversCategoryListSubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait, basicObserver),

                new SubsetDescription(
                    typeof(IDlpSpecialReceiversCategoryListSubset2), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpSpecialReceiversCategoryListSubset)),

                new SubsetDescription(
                    typeof(IDlpGlobalUpdateableCategoryListSubset2), fileStorage, securityOfficersReadonly, productEqualVersionTrait),

                new SubsetDescription(
                    typeof(IDlpDisabledSubcategoryListSubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpDisabledSubcategoryListSubset)),

                new SubsetDescription(
                    typeof(IDlpSdfCentralizedCategoryListSubset), explicitStorage, securityOfficersReadonly, externalComponentsTrait,
                    CreateNonWatchableSubsetAuditNameTrait(SubsetAuditNames.DlpSdfCentralizedCategoryListSubset)),
                new SubsetDescription(
                    typeof(IDlpQuoteFingerprintingCentralizedCategoryListSubset), explicitStorage, securityOfficersReadonly, externalComponentsTrait,
                    CreateNonWatchableSubsetAuditNameTrait(SubsetAuditNames.DlpQuoteFingerprintingCentralizedCategoryListSubset)),
                new SubsetDescription(
                    typeof(IDlpTemplateFingerprintingCentralizedCategoryListSubset), explicitStorage, securityOfficersReadonly, externalComponentsTrait,
                    CreateNonWatchableSubsetAuditNameTrait(SubsetAuditNames.DlpTemplateFingerprintingCentralizedCategoryListSubset)),

                new SubsetDescription(
                    typeof(IDlpReadyReportSubset), dlpUpdatedCategoriesTrait, securityOfficersReadonly),

                new SubsetDescription(
                    typeof(IDlpIncidentsBasedReportGenerationTaskSettingsSubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpIncidentsBasedReportGenerationTaskSettingsSubset)),
                new SubsetDescription(
                    typeof(IDlpKpiReportGenerationTaskSettingsSubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpKpiReportGenerationTaskSettingsSubset)),

                new SubsetDescription(
                    typeof(IDlpManagementServerSubset), securityOfficersRenviliaTrait, basicAudited, installerTrait,
                    productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpManagementServerSubset)),
                new SubsetDescription(
                    typeof(IProductVersionSubsetSecurityOfficers), securityOfficersRenviliaTrait, basicAudited),

                new SubsetDescription(
                    typeof(IDlpCommonNotificationSettingsSubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpCommonNotificationSettingsSubset)),
                new SubsetDescription(
                    typeof(IDlpUpdateNotificationSettingsSubset), componentGlobality, securityOfficersReadonly, productEqualVersionTrait,
                    CreateWatchableForAuditSubsetTrait(SubsetAuditNames.DlpUpdateNotificationSettingsSubset)),

                new SubsetDescription(
                    typeof(IDlpOpenedIncidentsStatisticsSubset), explicitStorage, securityOfficersReadonly),
                new SubsetDescription(
                    typeof(IDlpScanningStatisticsSubset), explicitStorage, securityOfficersReadonly),
                new SubsetDescription(
                    typeof(IDlpOpenedIncidentsByCategoriesStatisticsSubset), explicitStorage, securityOfficersReadonly),
                new SubsetDescription(
                    typeof(IDlpClosedIncidentsByCategoriesStatisticsSubset), explicitStorage, securityOfficersReadonly),

                new SubsetDescription(
                    typeof(IDlpCategoriesIncludedInOpenIncidentsChartSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IDlpCategoriesIncludedInClosedIncidentsChartSubset), userSpecificFileStorage),
                new SubsetDescription(
                    typeof(IDlpStatisticsDashboardPreferencesSubset), userSpecificFileStorage),

                new SubsetDescription(
                    typeof(IDlpSystemStateSubset), explicitStorage, securityOfficersReadonly),

                new SubsetDescription(
                    typeof(ILicensingStatusSubset), fileStorage, externalComponentsTrait),
                new SubsetDescription(
                    typeof(IDlpActiveDlpPdkProcessedCategoriesSubset), fileStorage),
                new SubsetDescription(
                    typeof(IDlpScannerMemoryUsageLimitationPolicy), fileStorage),

                new SubsetDescription(
                    typeof(IDlpWhiteTermsSubset), fileStorage, observer),

                new SubsetDescription(
                    typeof(IDlpSenderVerificationModeTreatmentSettingsSubset), fileStorage, observer),

                new SubsetDescription(
                    typeof(IBackgroundScanningInformationSubset2), fileStorage, basicAudited)
            };
        }

        #region Private members

        /// <summary>
        /// Returns a lazy one-element sequence. The WatchableForAuditSubsetTrait is built only when
        /// the sequence is enumerated, and again on every further enumeration, each time with the
        /// captured subsetName. No null check is made here, so a null name reaches the trait
        /// constructor unchanged.
        /// </summary>
        private static IEnumerable<SubsetAuditNameTrait> CreateWatchableForAuditSubsetTrait(string subsetName)
        {
            // The element type of the result is SubsetAuditNameTrait, so
            // WatchableForAuditSubsetTrait has to convert to it implicitly for this line to
            // compile.
            yield return new WatchableForAuditSubsetTrait(subsetName);
        }

        /// <summary>
        /// Same lazy one-element pattern as the watchable helper, but it yields a plain
        /// SubsetAuditNameTrait. It is used only for the three centralized DLP category lists,
        /// which get an audit name without the watchable variant.
        /// </summary>
        private static IEnumerable<SubsetAuditNameTrait> CreateNonWatchableSubsetAuditNameTrait(string subsetName)
        {
            // This trait object is created at the first enumeration of the sequence, not when the
            // helper is called.
            yield return new SubsetAuditNameTrait(subsetName);
        }

        #endregion
    }
}
