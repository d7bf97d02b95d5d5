using Enterprise.Configuration.Subsets.Statistics;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls.Reports.ViewModel
{
    /// <summary>
    /// The view model of a finished report of the given type.
    /// </summary>
    public interface IReadyReportViewModel<TReadyReport> : IReadyReportItemViewModel, IModelBased<TReadyReport> where TReadyReport : class, IReadyReport
    {
    }
}
