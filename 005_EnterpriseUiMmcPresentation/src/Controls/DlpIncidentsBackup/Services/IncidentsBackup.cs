using System;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Backup.MetadataStore;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common.Dlp;
using Enterprise.Common.Helpers;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidentsBackup.Services
{
	/// <summary>
	/// Represents an incidents backup.
	/// </summary>
	public sealed class IncidentsBackup
	{
		private readonly IMetadataProvider _metadataProvider;

		private IncidentsBackup(IMetadataProvider metadataProvider)
		{
			_metadataProvider = metadataProvider;
		}

		/// <summary>
		/// Gets an instance of the <see cref="IncidentsBackup"/> class.
		/// </summary>
		/// <param name="metadataProvider">Metadata provider that provides incidents metadata.</param>
		public static IncidentsBackup OnMetadataBy(IMetadataProvider metadataProvider)
		{
			return new IncidentsBackup(metadataProvider);
		}

		/// <summary>
		/// Gets the default file name for backup channelled by specified filtering expression.
		/// </summary>
		/// <param name="filteringExpression">Filtering expression that specifies all metadata that will be archived.</param>
		public string DefaultFileNameForFilteringExpression(MetadataFilteringExpression filteringExpression)
		{
			var detectionTimeRange = GetIncidentDetectionTimeRange(filteringExpression);

			// Example: incidents detected between 2013-01-05 and 2013-03-20 give
			// "archive_2013-01-05_2013-03-20.bak"; the time of day is dropped.
			return string.Format("archive_{0}_{1}.bak",
				detectionTimeRange.Min.ToString("yyyy-MM-dd"), detectionTimeRange.Max.ToString("yyyy-MM-dd"));
		}

		/// <summary>
		/// Gets the time range of the incidents that will be archived.
		/// </summary>
		/// <param name="filteringExpression">Filtering expression that specifies all metadata that will be archived.</param>
		public IncidentDetectionTimeRange GetIncidentDetectionTimeRange(MetadataFilteringExpression filteringExpression)
		{
			// The property name is taken from the lambda so it follows the property if it is
			// renamed.
			var incidentDatePropertyName =
				PropertyInfoExtractor<DlpIncidentBase>.GetName(incident => incident.DetectionTimeUtc);

			var statisticsCalculationParameters = new StatisticsCalculationParameters(
				calculationFields: new[]
				{
					new StatisticsCalculationField(incidentDatePropertyName, StatisticsFunctions.Min),
					new StatisticsCalculationField(incidentDatePropertyName, StatisticsFunctions.Max),
				},
				filteringExpression: filteringExpression);
				

			// A single statistics row is expected, holding exactly one Min and one Max field;
			// Single throws if either is missing or repeated.
			var statisticsCalculationResultFields =
				_metadataProvider.CalculateStatistics(statisticsCalculationParameters).First().StatisticsCalculationResultFields;

			// The direct cast to DateTime throws if the result is null, which can happen when the
			// filter matches no incidents.
			var minimalDetectionTime = (DateTime)statisticsCalculationResultFields.Single(
				field => field.StatisticsCalculationField.StatisticsFunction == StatisticsFunctions.Min).Result;

			var maximalDetectionTime = (DateTime)statisticsCalculationResultFields.Single(
				field => field.StatisticsCalculationField.StatisticsFunction == StatisticsFunctions.Max).Result;

			return new IncidentDetectionTimeRange(minimalDetectionTime, maximalDetectionTime);
		}
	}
}
