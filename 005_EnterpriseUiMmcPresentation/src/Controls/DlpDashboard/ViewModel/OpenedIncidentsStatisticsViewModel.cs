/*
 * Exposes overall open-incident figures from a statistics subset for binding. Every property reads
 * the current subset on each access, so nothing is cached. Replacing the subset raises a single
 * properties-changed notification, and all values then reflect the new data.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
	public sealed class OpenedIncidentsStatisticsViewModel :
		ViewModelBase
	{
		public uint ViolatorsCount => _openedIncidentsStatistics.ViolatorsCount;

		public uint NewIncidentsCount => _openedIncidentsStatistics.NewIncidentsCount;

		public uint InProgressIncidentsCount => _openedIncidentsStatistics.InProgressIncidentsCount;

		/// <summary>
		/// The danger level is recomputed from the percentage on every read.
		/// </summary>
		public OpenedHighPriorityIncidentsRatioDangerLevel HighPriorityIncidentsRatioDangerLevel =>
			CalculateHighPriorityIncidentsRatioDangerLevel(
				_openedIncidentsStatistics.HighPriorityIncidentsPercentage);

		/// <summary>
		/// The raw number with a percent sign appended, for example 37 becomes "37%".
		/// </summary>
		public string HighPriorityIncidentsPercentage =>
			_openedIncidentsStatistics.HighPriorityIncidentsPercentage + "%";

		public IEnumerable<IUserIncidentsCountStatistics> TopViolators =>
			_openedIncidentsStatistics.TopViolators;

		public bool AtLeastOneViolatorExists =>
			_openedIncidentsStatistics.TopViolators.Any();

		public IDlpOpenedIncidentsStatisticsSubset OpenedIncidentsStatistics
		{
			get { return _openedIncidentsStatistics; }
			set
			{ 
				_openedIncidentsStatistics = value;
				OnPropertiesChanged();
			}
		}

		/// <summary>
		/// Below 25 maps to Green, 25 to 49 to Yellow, 50 to 99 to Red and 100 to Black.
		/// </summary>
		private static OpenedHighPriorityIncidentsRatioDangerLevel
			CalculateHighPriorityIncidentsRatioDangerLevel(uint incidentsPercentage)
		{
			// Exactly 100 has to be tested before the ">= 50" branch, or it would fall into Red.
			// Any value above 100 is not equal to 100, so it ends up as Red.
			if (incidentsPercentage == 100U)
			{
				return OpenedHighPriorityIncidentsRatioDangerLevel.Black;
			}
			if (incidentsPercentage < 25U)
			{
				return OpenedHighPriorityIncidentsRatioDangerLevel.Green;
			}
			if (incidentsPercentage >= 50U)
			{
				return OpenedHighPriorityIncidentsRatioDangerLevel.Red;
			}

			return OpenedHighPriorityIncidentsRatioDangerLevel.Yellow;
		}

		private IDlpOpenedIncidentsStatisticsSubset _openedIncidentsStatistics;
	}
}
