/*
 * Wraps one ready report for display, giving its name, its creation time in local time and its
 * covered period, each also as a formatted string. The formatted properties are recomputed from
 * the raw ones on every read, using the format provider given at construction, so nothing is
 * cached.
 */
using System;
using Enterprise.Common;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets;
using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel
{
    public class ReadyReportViewModel<TReadyReport> : IdentifiableViewModelItem<TReadyReport>, IReadyReportViewModel<TReadyReport> where TReadyReport : class, IReadyReport, IIdentifiable
    {
        public ReadyReportViewModel(IReadyReport model, ICurrentTimeProvider currentTimeProvider, IFormatProvider formatProvider)
        {
            _currentTimeProvider = currentTimeProvider;
            _formatProvider = formatProvider;
            // The cast throws InvalidCastException if the report is not a TReadyReport; a null
            // report stays null.
            Model = (TReadyReport)model;
        }

        public string ReportName
        {
            get { return Model.ReportName; }
        }

        public DateTime CreationDate
        {
            get { return _currentTimeProvider.ToLocalTime(Model.UtcCreationDate); }
        }

        public string FormattedCreationDate
        {
            // The "g" standard format gives short date plus short time in the pattern of the
            // provider's culture.
            get { return CreationDate.ToString("g", _formatProvider); }
        }

        public DateTimePeriod ReportPeriod
        {
            get { return new DateTimePeriod(Model.ReportPeriodBeginning.ToOriginalLocalTime(), Model.ReportPeriodEnding.ToOriginalLocalTime().TrimPeriodEndDate()); }
        }

        public string FormattedReportPeriod
        {
            get { return ReportPeriod.ToString(_formatProvider); }
        }

        readonly ICurrentTimeProvider _currentTimeProvider;
        readonly IFormatProvider _formatProvider;
    }
}
