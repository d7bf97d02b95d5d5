/*
 * Gives derived logging containers shared setup: two factory delegates that anyone can read but
 * only subclasses can assign, a helper that registers a category-name-to-code lookup in a lite
 * container, and helpers that each build a fixed array of event settings for one component.
 * CreateLoggerCategoryCodesLookuper returns a delegate of the same type as
 * LoggerCategoryCodesLookuper, so a subclass can assign its result there. The event helpers keep
 * no state and build a new array on every call.
 */
using System;
using System.Collections.Generic;

using Enterprise.Common.Logging;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.Services;
using Enterprise.Logging.ComponentLogging;

using Common.Containers;

namespace Common.Logging
{
	public abstract class LoggerEventsContainerBase
	{
		/// <summary>
		/// Both fields stay null until a subclass assigns them, since they have no initializer and
		/// no declared constructor sets them.
		/// </summary>
		private Func<EventRegistry> _loggerEventRegistry;
		private Func<CategoryCodeLookuper> _loggerCategoryCodesLookuper;

		public Func<EventRegistry> LoggerEventRegistry
		{
			get { return _loggerEventRegistry; }
			protected set { _loggerEventRegistry = value; }
		}

		public Func<CategoryCodeLookuper> LoggerCategoryCodesLookuper
		{
			get { return _loggerCategoryCodesLookuper; }
			protected set { _loggerCategoryCodesLookuper = value; }
		}

		/// <summary>
		/// Registers a factory that builds the lookup from a fixed table of category names and
		/// short codes 1 to 21, and returns the delegate the container hands back. The collection
		/// initializer fills the dictionary through Add, so a repeated name would throw
		/// ArgumentException when the factory runs, not when this method is called. The dictionary
		/// uses the default case-sensitive comparer, so "Dlp" maps to 17 and "dlp" is absent.
		/// </summary>
		protected static Func<CategoryCodeLookuper> CreateLoggerCategoryCodesLookuper(ILiteContainerContentManager liteContainer)
		{
			return liteContainer.RegisterSingleton(() =>
				new CategoryCodeLookuper(
					new Dictionary<string, short>
						{
							{"AntispamEngine", 1},
							{"AntispamScanner", 2},
							{"AntispamTransportAgent", 3},
							{"AntivirusMailboxAgent", 4},
							{"AntivirusScanner", 5},
							{"AntivirusTransportAgent", 6},
							{"Backup", 7},
							{"Configuration", 8},
							{"Kernel", 9},
							{"Licensing", 10},
							{"Notifications", 11},
							{"ObjectStore", 12},
							{"Reports", 13},
							{"Updater", 14},
							{"AntiphishingEngine", 15},
							{"AntiphishingScanner", 16},
							{"Dlp", 17},
							{"Console", 18},
							{"AttachmentFiltering", 19},
						    {"Database", 20},
						    {"DlpDatabase", 21},
						}));
		}

		/// <summary>
		/// Every helper below uses one layout: optional Started and Stopped entries, then one entry
		/// for each severity from Critical down to Verbose, each paired with a number and a
		/// severity. Here Started gets 8901 with Warning and Stopped gets 8902 with Information,
		/// then Critical through Verbose get 8916 to 8920. Only Started, Critical, Error and
		/// Warning carry the extra "eventLog" argument.
		/// </summary>
		protected static LogEventSettings[] GetWatchdogAndInterceptorsCommonAntispamTransportAgentEvents()
		{
			return new[]
				{
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Started,
						8901,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Stopped,
						8902,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Critical,
						8916,
						EventSeverity.Critical,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Error,
						8917,
						EventSeverity.Error,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Warning,
						8918,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Information,
						8919,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Verbose,
						8920,
						EventSeverity.Verbose),
				};
		}

		/// <summary>
		/// Same layout and "eventLog" placement as the antispam transport set, with 16201 and 16202
		/// for Started and Stopped and 16216 to 16220 for Critical through Verbose.
		/// </summary>
		protected static LogEventSettings[] GetWatchdogAndInterceptorsCommonAntivirusTransportAgentEvents()
		{
			return new[]
				{
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Started,
						16201,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Stopped,
						16202,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Critical,
						16216,
						EventSeverity.Critical,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Error,
						16217,
						EventSeverity.Error,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Warning,
						16218,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Information,
						16219,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Verbose,
						16220,
						EventSeverity.Verbose),
				};
		}

		/// <summary>
		/// Same layout, but the severity entries run 51921 to 51925 rather than ending in 16 to 20
		/// as in the transport agent sets; Started and Stopped use 51901 and 51902.
		/// </summary>
		protected static LogEventSettings[] GetWatchdogAndInterceptorsCommonAntivirusMailboxAgentEvents()
		{
			return new[]
				{
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Started,
						51901,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Stopped,
						51902,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Critical,
						51921,
						EventSeverity.Critical,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Error,
						51922,
						EventSeverity.Error,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Warning,
						51923,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Information,
						51924,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Verbose,
						51925,
						EventSeverity.Verbose),
				};
		}

		/// <summary>
		/// Has no Started or Stopped entries, only the five severity entries numbered 40606 to
		/// 40610, with "eventLog" on Critical, Error and Warning.
		/// </summary>
		protected static LogEventSettings[] GetWatchdogAndInterceptorsCommonConfigurationEvents()
		{
			return new[]
				{
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Critical,
						40606,
						EventSeverity.Critical,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Error,
						40607,
						EventSeverity.Error,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Warning,
						40608,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Information,
						40609,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Verbose,
						40610,
						EventSeverity.Verbose),
				};
		}

		/// <summary>
		/// Uses 32401 and 32402 for Started and Stopped, then 32411 to 32415 for the severities,
		/// with "eventLog" placed as in the transport sets.
		/// </summary>
		protected static LogEventSettings[] GetWatchdogAndInterceptorsCommonKernelEvents()
		{
			return new[]
				{
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Started,
						32401,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Stopped,
						32402,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Critical,
						32411,
						EventSeverity.Critical,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Error,
						32412,
						EventSeverity.Error,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Warning,
						32413,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Information,
						32414,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Verbose,
						32415,
						EventSeverity.Verbose),
				};
		}

		/// <summary>
		/// Uses 17201, 17202 and 17216 to 17220; unlike the other sets, only Started and Critical
		/// carry "eventLog", so Error and Warning are created without it, like Information and
		/// Verbose.
		/// </summary>
		protected static LogEventSettings[] GetWatchdogAndInterceptorsCommonDlpScannerEvents()
		{
			return new[]
				{
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Started,
						17201,
						EventSeverity.Warning,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						RemoteProviderEvent.Stopped,
						17202,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Critical,
						17216,
						EventSeverity.Critical,
						"eventLog"),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Error,
						17217,
						EventSeverity.Error),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Warning,
						17218,
						EventSeverity.Warning),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Information,
						17219,
						EventSeverity.Information),
					LoggerEventsContainerUtils.CreateLogEventSettings(
						EventSeverity.Verbose,
						17220,
						EventSeverity.Verbose),
				};
		}
	}
}
