/*
 * Holds startup constants and two factories: an emergency logger for a given category, and a
 * Spring application context built from an embedded startup container definition.
 */
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.Spring;
using Spring.Context;

namespace Common
{
	public class ProductStartupEnvironment
	{
		/// <summary>
		/// Resource name and assembly of the embedded container definition that
		/// CreateStartupEnvironmentApplicationContext loads.
		/// </summary>
		private const string StartupEnvironmentContainerName = "StartupEnvironment.xml, Common";

		public const string WatchdogComponentName = "Kernel";
		public const string EmergencyLoggerId = "emergencyLogger";
		public const string EventRegistryId = "eventRegistry";
		public const string Watchdog3ContainerName = "Watchdog3.xml, kavscmesrv";

		public static StartupEmergencyLogger CreateStartupEmergencyLoggerInstance( string category )
		{
			return new StartupEmergencyLogger( category, "Application", "KSCM8" );
		}

		public static IApplicationContext CreateStartupEnvironmentApplicationContext()
		{
			return new EmbeddedApplicationContext( StartupEnvironmentContainerName );
		}
	}
}
