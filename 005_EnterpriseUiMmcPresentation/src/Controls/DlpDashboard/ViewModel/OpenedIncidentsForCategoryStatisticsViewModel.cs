/*
 * Holds one category's row on the dashboard: its title, new and in-progress counts, a localized
 * tooltip, and the empty space left after the bar. Everything is computed once in the constructor.
 */
using System;
using Enterprise.Common.Localizing;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
	public sealed class OpenedIncidentsForCategoryStatisticsViewModel
		: ViewModelBase
	{
		public OpenedIncidentsForCategoryStatisticsViewModel(string categoryTitle,
			uint newIncidentsCount, uint inProgressIncidentsCount, uint maxIncidentsInRowCount,
			IResourceProvider resourceProvider, IFormatProvider formatProvider)
		{
			CategoryTitle = categoryTitle;
			NewIncidentsCount = newIncidentsCount;
			InProgressIncidentsCount = inProgressIncidentsCount;

			var incidentsTotal = newIncidentsCount + inProgressIncidentsCount;

			// The tooltip arguments are the total, then in-progress, then new, each formatted with
			// the supplied format provider.
			IncidentsCountTooltip = resourceProvider.GetString_DlpDashboard_IncidentsCountTooltip(
				incidentsTotal.ToString(formatProvider),
				inProgressIncidentsCount.ToString(formatProvider),
				newIncidentsCount.ToString(formatProvider));

			// The gap between this row's bar and the widest row. With a max of 12 and 5 new plus 3
			// in progress, it is 4. The caller passes the max over the same rows, so the
			// subtraction does not go below zero.
			OverallIncidentsToMaxOdd = maxIncidentsInRowCount - newIncidentsCount -
			                           inProgressIncidentsCount;
		}

		public string CategoryTitle { get; private set; }
		public uint NewIncidentsCount { get; private set; }
		public uint InProgressIncidentsCount { get; private set; }
		public string IncidentsCountTooltip { get; private set; }
		public uint OverallIncidentsToMaxOdd { get; private set; }
	}
}
