/*
 * Builds the product statistics record for the base provider. The overridden CreateProductSettings
 * takes one snapshot of deployment information and checks which of four components are installed.
 * It combines that with the settings objects assigned through the public properties to fill a
 * RenviliaProductStatisticAdditionalInfo. Server identity strings go into the record only as
 * Md5HashProvider hashes. The settings properties must be assigned before CreateProductSettings
 * runs, because it reads them without null checks.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Configuration.Enumerations;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;
using Enterprise.Common.Cytazo;
using Enterprise.Common.Licensing;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Pelnelix.Interfaces.ZufLight;
using Common.Configuration;
using Configuration.SecurityForExchange;
using Configuration.SecurityForExchange.Antispam.BusinessRules;
using Configuration.SecurityForExchange.Antispam.Engine;
using Configuration.SecurityForExchange.Antivirus;
using Configuration.SecurityForExchange.AttachmentFiltering;
using Configuration.SecurityForExchange.Updates;

namespace Common.Cytazo
{
	public class ProductSettingsZufStatisticsProvider : CommonProductSettingsZufStatisticsProvider
	{
		/// <summary>
		/// This is a factory rather than an instance: it is invoked at the start of each
		/// CreateProductSettings call, so every record reads whatever deployment information the
		/// factory returns at that moment.
		/// </summary>
		private readonly Func<IRenviliaDeploymentInformation> _renviliaDeploymentInformation;
		private readonly IActiveDirectoryConfigurationPartitionResolver _activeDirectoryConfigurationPartitionResolver;
		private readonly IExchangeServerEnvironment _exchangeServerEnvironment;
		private readonly IServerProfileStatusProvider _profileStatusProvider;
		/// <summary>
		/// The nine settings fields below are filled only through their public setters.
		/// CreateProductSettings always dereferences the whitelist and bases distribution settings,
		/// and each of the others when its component is installed, so leaving a needed one
		/// unassigned makes that call throw a NullReferenceException.
		/// </summary>
		private IDlpScanningSettings dlpScanningSettings;
		private ITransportAntivirusGeneralSettings transportAntivirusSettings;
		private IVsapiScanningSettings2 vsapiSettings;
		private IAntiphishingSettings2 antiphishingSettings;
		private IAntispamGeneralSettings antispamGeneralSettings;
		private IAttachmentFilteringSettings attachmentFilteringSettings;
		private IAntispamWhitelistSettings emailWhitelistSettings;
		private IVsapiBackgroundScanningScheduleSettings vsapiBackgroundScanningScheduleSettings;
		private IBasesDistributionSettings basesDistributionSettings;

		/// <summary>
		/// The licensing providers, serializer and DLP category provider go to the base class. The
		/// three environment sources are kept for the Active Directory availability flag and the
		/// hashed identity fields of the record.
		/// </summary>
		public ProductSettingsZufStatisticsProvider(Func<IRenviliaDeploymentInformation> renviliaDeploymentInformation, ILicensingFunctionalStatusProvider baseLicensingStatusProvider, ILicensingFunctionalStatusProvider dlpLicensingStatusProvider, IXmlSerializer xmlSerializer, IDlpActiveCategoriesProvider activeCategoriesProvider, IActiveDirectoryConfigurationPartitionResolver activeDirectoryConfigurationPartitionResolver, IExchangeServerEnvironment exchangeServerEnvironment, IServerProfileStatusProvider profileStatusProvider)
			: base(baseLicensingStatusProvider, dlpLicensingStatusProvider, xmlSerializer, activeCategoriesProvider)
		{
			_renviliaDeploymentInformation = renviliaDeploymentInformation;
			_activeDirectoryConfigurationPartitionResolver = activeDirectoryConfigurationPartitionResolver;
			_exchangeServerEnvironment = exchangeServerEnvironment;
			_profileStatusProvider = profileStatusProvider;
		}

		public IDlpScanningSettings DlpScanningSettings
		{
			get
			{
				return dlpScanningSettings;
			}
			set
			{
				dlpScanningSettings = value;
			}
		}

		public ITransportAntivirusGeneralSettings TransportAntivirusSettings
		{
			get
			{
				return transportAntivirusSettings;
			}
			set
			{
				transportAntivirusSettings = value;
			}
		}

		public IVsapiScanningSettings2 VsapiSettings
		{
			get
			{
				return vsapiSettings;
			}
			set
			{
				vsapiSettings = value;
			}
		}

		public IAntiphishingSettings2 AntiphishingSettings
		{
			get
			{
				return antiphishingSettings;
			}
			set
			{
				antiphishingSettings = value;
			}
		}

		public IAntispamGeneralSettings AntispamGeneralSettings
		{
			get
			{
				return antispamGeneralSettings;
			}
			set
			{
				antispamGeneralSettings = value;
			}
		}

		public IAttachmentFilteringSettings AttachmentFilteringSettings
		{
			get
			{
				return attachmentFilteringSettings;
			}
			set
			{
				attachmentFilteringSettings = value;
			}
		}

		public IAntispamWhitelistSettings EmailWhitelistSettings
		{
			get
			{
				return emailWhitelistSettings;
			}
			set
			{
				emailWhitelistSettings = value;
			}
		}

		public IVsapiBackgroundScanningScheduleSettings VsapiBackgroundScanningScheduleSettings
		{
			get
			{
				return vsapiBackgroundScanningScheduleSettings;
			}
			set
			{
				vsapiBackgroundScanningScheduleSettings = value;
			}
		}

		public IBasesDistributionSettings BasesDistributionSettings
		{
			get
			{
				return basesDistributionSettings;
			}
			set
			{
				basesDistributionSettings = value;
			}
		}

		/// <summary>
		/// Each enabled flag is the component's installed flag ANDed with its settings switch, so a
		/// component that is not installed always reports disabled, whatever its stored settings
		/// say.
		/// </summary>
		protected override CommonProductStatisticAdditionalInfo CreateProductSettings()
		{
			// The factory is called once, so all four IsComponentInstalled checks and the IsEdge,
			// IsHub, IsMailbox and ExchangeVersion values come from the same instance.
			IRenviliaDeploymentInformation renviliaDeploymentInformation = _renviliaDeploymentInformation();
			bool antispamFeatureInstalled = renviliaDeploymentInformation.IsComponentInstalled("Antispam");
			bool antivirusTransportFeatureInstalled = renviliaDeploymentInformation.IsComponentInstalled("AntivirusTransport");
			bool vsapiFeatureInstalled = renviliaDeploymentInformation.IsComponentInstalled("AntivirusVsapi");
			bool dlpFeatureInstalled = renviliaDeploymentInformation.IsComponentInstalled("Dlp");
			// Kept in a local because it feeds both VsapiAntivirusEnabled and
			// IsBackgroundMailboxScanningEnabled; when AntivirusVsapi is not installed, && stops
			// before VsapiSettings is read.
			bool vsapiAntivirusEnabled = vsapiFeatureInstalled && VsapiSettings.Enabled;

			// Because && short-circuits, a settings object is read only when its component is
			// installed, but EmailWhitelistSettings and BasesDistributionSettings are read
			// unconditionally. For example, antispam installed with ProtectionEnabled true,
			// UseStandardChecker false and UseWmufChecker true gives AntispamEnabled and
			// AntiphishingEnabled both true; with ProtectionEnabled false both are false
			// regardless of the checkers. A background schedule Type of Disable reports false even
			// when VSAPI antivirus is enabled. The DAG cluster name, profile name and
			// configuration partition pass through Md5HashProvider.GetHash, so the record holds
			// hashes instead of the raw strings.
			return new RenviliaProductStatisticAdditionalInfo
			{
				AntispamFeatureInstalled = antispamFeatureInstalled,
				AntivirusTransportFeatureInstalled = antivirusTransportFeatureInstalled,
				AntivirusVsapiFeatureInstalled = vsapiFeatureInstalled,
				DlpFeatureInstalled = dlpFeatureInstalled,
				AntispamEnabled = (antispamFeatureInstalled && AntispamGeneralSettings.ProtectionEnabled),
				AntiphishingEnabled = (antispamFeatureInstalled && AntispamGeneralSettings.ProtectionEnabled && (AntiphishingSettings.UseStandardChecker || AntiphishingSettings.UseWmufChecker)),
				TransportAntivirusEnabled = (antivirusTransportFeatureInstalled && TransportAntivirusSettings.ProtectionEnabled),
				VsapiAntivirusEnabled = vsapiAntivirusEnabled,
				DlpEnabled = (dlpFeatureInstalled && DlpScanningSettings.IsDlpScanningEnabled),
				IsEdge = renviliaDeploymentInformation.IsEdge,
				IsHub = renviliaDeploymentInformation.IsHub,
				IsMailbox = renviliaDeploymentInformation.IsMailbox,
				ExchangeVersion = renviliaDeploymentInformation.ExchangeVersion.ToString(),
				AttachmentFilteringEnabled = (antivirusTransportFeatureInstalled && AttachmentFilteringSettings.IsAttachmentFilteringEnabled),
				WhitelistSize = EmailWhitelistSettings.Items.Count,
				IsBackgroundMailboxScanningEnabled = (vsapiAntivirusEnabled && VsapiBackgroundScanningScheduleSettings.Type != ScheduleType.Disable),
				IsBasesDistributor = BasesDistributionSettings.IsBasesDistributor,
				IsActiveDirectoryAvailable = _activeDirectoryConfigurationPartitionResolver.IsActiveDirectoryAvailable,
				DagClusterNameHash = Md5HashProvider.GetHash(_exchangeServerEnvironment.DagClusterInformation.Name),
				ProfileNameHash = Md5HashProvider.GetHash(_profileStatusProvider.GetServerProfileStatus().ProfileName),
				ConfigurationPathHash = Md5HashProvider.GetHash(_activeDirectoryConfigurationPartitionResolver.ConfigurationPartition)
			};
		}
	}
}
