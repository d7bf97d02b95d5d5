using System.Collections.Generic;
using Enterprise.Common.Archiving;
using Enterprise.InfoCollector;
using Enterprise.InfoCollector.Collectors;
using Enterprise.InfoCollector.Services;
using Renvilia.InfoCollector.Collectors;

namespace Renvilia.InfoCollector.Services
{
	/// <summary>
	/// Provides task groups for RENVILIA.
	/// </summary>
	internal sealed class RenviliaTaskGroupsFactory : TaskGroupsFactoryBase
	{
		/// <summary>
		/// Creates a new instance of the <see cref="RenviliaTaskGroupsFactory"/> class.
		/// </summary>
		/// <param name="archiveFactory"> Archive factory. </param>
		/// <param name="settings"> Global settings. </param>
		/// <param name="logger"> Logger. </param>
		public RenviliaTaskGroupsFactory(IArchiveFactory archiveFactory, InfoCollectorSettings settings, InfoCollectorLogger logger)
			: base(archiveFactory, settings, logger, new RenviliaRuntimeEnvironment(logger))
		{
		}

		/// <summary>
		/// Gets infocollectors for the general task group.
		/// </summary>
		protected override IEnumerable<InfoCollectorBase<IArchive>> GetProductSpecificGeneralTaskCollectors()
		{
			// These collectors all write into the archive; the Exchange, product and permission
			// text reports are produced inside RenviliaEnvironmentInfoCollector.
			return new InfoCollectorBase<IArchive>[]
			{
				new ExchangeRegistryCollector(Logger),
				new RenviliaEnvironmentInfoCollector(RuntimeEnvironment, Logger),
				new RenviliaConfigurationCollector(RuntimeEnvironment, Logger)
			};
		}

		/// <summary>
		/// Gets event log collectors applicable to all RENVILIA versions to collect events from given date.
		/// </summary>
		protected override IEnumerable<FilteringEventLogCollector> CreateProductSpecificEventLogCollectors(System.DateTime filteringDate)
		{
			// Two collectors take service events by name with an empty first argument, and the
			// third filters by event source name.
			return new[]
			{
				FilteringEventLogCollector.CreateEventLogSpecificServiceEventsCollector(string.Empty, "RENVILIA", Logger),
				FilteringEventLogCollector.CreateEventLogSpecificServiceEventsCollector(string.Empty, "KSCM8", Logger),
				FilteringEventLogCollector.CreateFilteringEventLogCollectorForSource(
					"Daldario Security for Exchange Servers",
					Logger)
			};
		}
	}
}
