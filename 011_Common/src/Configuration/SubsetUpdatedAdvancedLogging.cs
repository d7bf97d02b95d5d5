/*
 * Writes advanced-protection log entries when antivirus configuration subsets are about to be
 * updated. The constructor subscribes handlers for four subset types on the updating event source.
 * For the transport general settings and the VSAPI scanning settings, it logs whether protection
 * is on or off for the Transport or Mailbox role. For the mailbox and transport action settings,
 * it loads the saved subset, compares it with the incoming one, and logs one setting-change entry
 * per differing field. Localizers for both action enums are built once, from the resource
 * provider.
 */
using Common.Localizing;
using Configuration.SecurityForExchange.Antivirus;
using Enterprise.Common.Localizing;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Antivirus;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Logging.AdvancedProtection;
using IAntivirusActionSettings = Configuration.SecurityForExchange.Antivirus.IAntivirusActionSettings;
using IMailboxAntivirusActionSettings = Configuration.SecurityForExchange.Antivirus.IMailboxAntivirusActionSettings;
using ITransportAntivirusActionSettings = Configuration.SecurityForExchange.Antivirus.ITransportAntivirusActionSettings;
using ITransportAntivirusGeneralSettings = Configuration.SecurityForExchange.Antivirus.ITransportAntivirusGeneralSettings;

namespace Common.Configuration
{
	public sealed class SubsetUpdatedAdvancedLogging
	{
		private readonly IConfigurationManager _configurationManager;
		private readonly IAntivirusProtectionStateChangeLoggingFacility _advancedLogger;
		private readonly DictionaryBasedEnumValueLocalizer<AntivirusRestrictedAction> _antivirusRestrictedActionLocalizer;
		private readonly DictionaryBasedEnumValueLocalizer<AntivirusAction> _antivirusActionLocalizer;

		public SubsetUpdatedAdvancedLogging(
			ISubsetUpdatingEventSource subsetUpdatingEventSource,
			IConfigurationManager configurationManager,
			IAntivirusProtectionStateChangeLoggingFacility advancedLogger,
			IResourceProvider resourceProvider)
		{
			_configurationManager = configurationManager;
			_advancedLogger = advancedLogger;
			_antivirusRestrictedActionLocalizer = new DictionaryBasedEnumValueLocalizer<AntivirusRestrictedAction>(new AntivirusRestrictedActionLocalizer().GetLocalizedValuesDictionary(resourceProvider));
			_antivirusActionLocalizer = new DictionaryBasedEnumValueLocalizer<AntivirusAction>(new AntivirusActionLocalizer().GetLocalizedValuesDictionary(resourceProvider));

			// The action handlers depend on this being the updating event: they load the saved
			// subset as the old state and compare it with the incoming value.
			subsetUpdatingEventSource.SubscribeToSubsetUpdatingEvent<ITransportAntivirusGeneralSettings>(TransportAntivirusGeneralSettingsUpdating);
			subsetUpdatingEventSource.SubscribeToSubsetUpdatingEvent<IVsapiScanningSettings2>(VsapiScanningSettingsUpdating);
			subsetUpdatingEventSource.SubscribeToSubsetUpdatingEvent<IMailboxAntivirusActionSettings>(MailboxAntivirusActionSettingsUpdating);
			subsetUpdatingEventSource.SubscribeToSubsetUpdatingEvent<ITransportAntivirusActionSettings>(TransportAntivirusActionSettingsUpdating);
		}

		private void TransportAntivirusGeneralSettingsUpdating(ITransportAntivirusGeneralSettings subset)
		{
			if (subset.ProtectionEnabled)
			{
				// Logged on every update of this subset, whether or not ProtectionEnabled actually
				// changed.
				_advancedLogger.LogAntivirusProtectionEnabled("Transport");
			}
			else
			{
				_advancedLogger.LogAntivirusProtectionDisabled("Transport");
			}
		}

		private void VsapiScanningSettingsUpdating(IVsapiScanningSettings2 subset)
		{
			// VSAPI scanning is reported under the Mailbox role; like the transport handler, it
			// logs on every update even when Enabled is unchanged.
			if (subset.Enabled)
			{
				_advancedLogger.LogAntivirusProtectionEnabled("Mailbox");
			}
			else
			{
				_advancedLogger.LogAntivirusProtectionDisabled("Mailbox");
			}
		}

		private void MailboxAntivirusActionSettingsUpdating(IMailboxAntivirusActionSettings subset)
		{
			// The configuration manager's current value serves as the old settings that the
			// incoming subset is compared against.
			var savedSettings = _configurationManager.Load<IMailboxAntivirusActionSettings>();
			LogSettingsChanged(savedSettings, subset, "Mailbox");
		}

		private void TransportAntivirusActionSettingsUpdating(ITransportAntivirusActionSettings subset)
		{
			var savedSettings = _configurationManager.Load<ITransportAntivirusActionSettings>();
			LogSettingsChanged(savedSettings, subset, "Transport");
		}

		/// <summary>
		/// Each of the four fields is compared on its own, so one update writes between zero and
		/// four entries. Example: changing only Corrupted and SaveOriginalCopyToBackup for Mailbox
		/// writes two entries. Each entry's name is the role plus a fixed suffix.
		/// </summary>
		private void LogSettingsChanged(IAntivirusActionSettings oldSettings, IAntivirusActionSettings newSettings, string role)
		{
			// Infected is localized with the AntivirusAction localizer; Corrupted and Protected
			// below use the restricted-action localizer.
			if (oldSettings.Infected != newSettings.Infected)
			{
				_advancedLogger.LogSettingChanged(new SettingValue
				{
					Name = role + " зараженные",
					Value = _antivirusActionLocalizer.GetLocalizedString(newSettings.Infected)
				});
			}

			if (oldSettings.Corrupted != newSettings.Corrupted)
			{
				_advancedLogger.LogSettingChanged(new SettingValue
				{
					Name = role + " поврежденные",
					Value = _antivirusRestrictedActionLocalizer.GetLocalizedString(newSettings.Corrupted)
				});
			}

			if (oldSettings.Protected != newSettings.Protected)
			{
				_advancedLogger.LogSettingChanged(new SettingValue
				{
					Name = role + " защищенные",
					Value = _antivirusRestrictedActionLocalizer.GetLocalizedString(newSettings.Protected)
				});
			}

			// The boolean has no localizer, so its new value is written as one of two fixed
			// strings.
			if (oldSettings.SaveOriginalCopyToBackup != newSettings.SaveOriginalCopyToBackup)
			{
				_advancedLogger.LogSettingChanged(new SettingValue
				{
					Name = role + " сохранять в бэкап",
					Value = newSettings.SaveOriginalCopyToBackup ? "да" : "нет"
				});
			}
		}
	}
}
