/*
 * Formats DLP scanning statistics for display and lets the view switch between a last-month set
 * and a last-week set. Setting Statistics turns the counts for both periods into strings at once,
 * using the injected format provider. Period then only picks which of the two prepared objects
 * StatisticsForCurrentPeriod returns, so switching periods never reformats anything.
 */
using System;
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpDashboard.ViewModel
{
	/// <summary>
	/// Holds the already formatted count strings for one period. It raises no change notifications,
	/// so an update is made by replacing the whole object.
	/// </summary>
	public sealed class DlpTrafficStatisticsForOnePeriodViewModel
	{
		private string _processedCount;
		private string _scannedCount;
		private string _openedIncidentCount;
		private string _timedOutCount;
		private string _notScannedDueToErrorCount;

		public string ProcessedCount
		{
			get
			{
				return _processedCount;
			}

			set
			{
				_processedCount = value;
			}
		}

		public string ScannedCount
		{
			get
			{
				return _scannedCount;
			}

			set
			{
				_scannedCount = value;
			}
		}

		public string OpenedIncidentCount
		{
			get
			{
				return _openedIncidentCount;
			}

			set
			{
				_openedIncidentCount = value;
			}
		}

		public string TimedOutCount
		{
			get
			{
				return _timedOutCount;
			}

			set
			{
				_timedOutCount = value;
			}
		}

		public string NotScannedDueToErrorCount
		{
			get
			{
				return _notScannedDueToErrorCount;
			}

			set
			{
				_notScannedDueToErrorCount = value;
			}
		}
	}

	public sealed class DlpTrafficStatisticsViewModel : ViewModelBase
	{
		private DlpTrafficStatisticsForOnePeriodViewModel _lastMonthStatistics;
		private DlpTrafficStatisticsForOnePeriodViewModel _lastWeekStatistics;

		private StatisticsPeriod _period;

		/// <summary>
		/// Supplies the culture rules for number formatting. It is used only when Statistics is
		/// set, so strings already built keep the formatting they got at that time.
		/// </summary>
		private readonly IFormatProvider _regionalSettings;

		public DlpTrafficStatisticsViewModel(IFormatProvider regionalSettings)
		{
			_regionalSettings = regionalSettings;
		}

		/// <summary>
		/// Write-only in practice: reading it throws NotSupportedException, and setting it only
		/// forwards to UpdateStatistics.
		/// </summary>
		public IDlpScanningStatisticsSubset Statistics
		{
			get
			{
				throw new NotSupportedException();
			}

			set
			{
				UpdateStatistics(value);
			}
		}

		/// <summary>
		/// Throws for any Period other than Month or Week; returns null until Statistics
		/// has been set.
		/// </summary>
		public DlpTrafficStatisticsForOnePeriodViewModel StatisticsForCurrentPeriod
		{
			get
			{
				switch (Period)
				{
					case StatisticsPeriod.Month:
						return _lastMonthStatistics;
					case StatisticsPeriod.Week:
						return _lastWeekStatistics;
					default:
						throw new InvalidEnumValueException(Period);
				}
			}
		}

		public StatisticsPeriod Period
		{
			get
			{
				return _period;
			}

			// Notifies even when the new period equals the old one.
			set
			{
				_period = value;
				OnPropertiesChanged();
			}
		}

		private void UpdateStatistics(IDlpScanningStatisticsSubset value)
		{
			// Both periods are rebuilt from the same snapshot before one notification is raised.
			// StatisticsForCurrentPeriod therefore shows data from that snapshot whichever period
			// is selected.
			_lastMonthStatistics = CreateOnePeriodStatistics(value.LastMonthData);
			_lastWeekStatistics = CreateOnePeriodStatistics(value.LastWeekData);
			OnPropertiesChanged();
		}

		/// <summary>
		/// Each count becomes a string through ToString(_regionalSettings). The source must be
		/// non-null, since its members are read directly.
		/// </summary>
		private DlpTrafficStatisticsForOnePeriodViewModel CreateOnePeriodStatistics(IDlpScanningStatisticsData source)
		{
			return new DlpTrafficStatisticsForOnePeriodViewModel
				{
					ProcessedCount = source.ProcessedCount.ToString(_regionalSettings),
					ScannedCount = source.ScannedCount.ToString(_regionalSettings),
					OpenedIncidentCount = source.OpenedIncidentCount.ToString(_regionalSettings),
					TimedOutCount = source.TimedOutCount.ToString(_regionalSettings),
					NotScannedDueToErrorCount = source.NotScannedDueToErrorCount.ToString(_regionalSettings)
				};
		}
	}
}
