using System;
using Enterprise.Statistics;

namespace Enterprise.Ui.Mmc.Presentation.Presenters
{
    /// <summary>
    /// Shows reports to the user.
    /// </summary>
    public interface IReportPresenter
    {
        void PresentReport(Report report, DateTime creationTime);

        /// <summary>
        /// Shows the report that the function gives, or the user the failure to get it.
        /// </summary>
        void TryPresentReport(Func<Report> getReport);
    }
}
