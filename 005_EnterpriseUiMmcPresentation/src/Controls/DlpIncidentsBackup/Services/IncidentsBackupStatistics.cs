using System;
using System.Linq.Expressions;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Common.Logging;
using Enterprise.Scanning.Dlp.Incidents;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	/// <summary>
	/// Provides an operation statistics based on incidents metadata.
	/// </summary>
	public sealed class IncidentsBackupStatistics : IncidentProcessingBase
	{
		private readonly IMetadataProvider _metadataProvider;
		/// <summary>
		/// Holds the count of all matches, skipped ones included; the public counts subtract the
		/// skipped ones.
		/// </summary>
		private uint _totalIncidentsCount;

		private IncidentsBackupStatistics(IMetadataProvider metadataProvider, IComponentLogger logger) : base(logger)
		{
			_metadataProvider = metadataProvider;
		}

		/// <summary>
		/// Gets the number of new incidents that will be skipped. New status means that incident is genereted
		/// but no any Last Activity was specified.
		/// </summary>
		public uint SkippedNewIncidentsCount { get; private set; }

		/// <summary>
		/// Gets the number of in progress incidents that will be skipped.
		/// </summary>
		public uint SkippedInProgressIncidentsCount { get; private set; }

		/// <summary>
		/// Gets the number of incidents that are already stored in the archive.
		/// </summary>
		public uint SkippedArchivedIncidentsCount { get; private set; }
		
		/// <summary>
		/// Gets the total count of incidents that match filters and will be archived.
		/// </summary>
		public uint TotalIncidentsToArchiveCount
		{
			get
			{
				// Unsigned subtraction: if the skipped counts overlap (for example an archived
				// incident that is also New) and their sum is more than the total, the result
				// wraps around instead of going negative.
				return _totalIncidentsCount - AllSkippedIncidentsCount;
			}
		}

		/// <summary>
		/// Gets the total count of all skipped incidents.
		/// </summary>
		public uint AllSkippedIncidentsCount
		{
			get
			{
				return SkippedNewIncidentsCount + SkippedInProgressIncidentsCount + SkippedArchivedIncidentsCount;
			}
		}

		internal static IncidentsBackupStatistics OnMetadataBy(IMetadataProvider metadataProvider, IComponentLogger logger)
		{
			return new IncidentsBackupStatistics(metadataProvider, logger);
		}

		internal IncidentsBackupStatistics BuildStatisticsForExpression(MetadataFilteringExpression filteringExpression)
		{
			// Each skipped count runs a separate query that combines the filter with one field
			// condition, so one incident can be counted in more than one category.
			SkippedNewIncidentsCount = QueryElementsCount(filteringExpression,
				incident => incident.Status, DlpIncidentStatus.New);

			SkippedInProgressIncidentsCount = QueryElementsCount(filteringExpression,
				incident => incident.Status, DlpIncidentStatus.InProgress);

			SkippedArchivedIncidentsCount = QueryElementsCount(filteringExpression,
				incident => incident.IsArchived, true);

			// Queried after the skipped counts and not as a single snapshot, so incidents changed
			// between queries can make these counts disagree.
			_totalIncidentsCount = _metadataProvider.GetMetadataCount(filteringExpression);

			return this;
		}

		/// <summary>
		/// Queries the number of incidents that meet the filtering expression and property value specified.
		/// </summary>
		/// <typeparam name="TPropertyType">Incident property type.</typeparam>
		/// <param name="filteringExpression">Filtering expression.</param>
		/// <param name="propertyReferenceExpression">Property reference expression which returns an incident property.</param>
		/// <param name="propertyValue">Incident property value.</param>
		private uint QueryElementsCount<TPropertyType>(MetadataFilteringExpression filteringExpression,
			Expression<Func<DlpIncidentBase, TPropertyType>> propertyReferenceExpression, TPropertyType propertyValue)
		{
			return _metadataProvider.GetMetadataCount(
				new AndAggregatedExpression(
					DlpIncidentFilters.FieldIs(propertyReferenceExpression, propertyValue),
					filteringExpression)
				);
		}
	}
}
