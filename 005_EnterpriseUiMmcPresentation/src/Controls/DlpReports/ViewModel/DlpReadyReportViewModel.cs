/*
 * Shows a ready DLP report with its report type as localized text; the model and the time and
 * format providers go to the base class, and the resource provider is kept for the translation.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel
{
  using Enterprise.Common;
  using Enterprise.Common.Localizing;
  using Configuration.Subsets.Dlp.Reports;
  using Reports.ViewModel;
  
  public class DlpReadyReportViewModel : ReadyReportViewModel<IDlpReadyReport>
  {
    private readonly DlpReportType _reportTypeEnumValue;
    private readonly IResourceProvider _resourceProvider;

    public DlpReadyReportViewModel(IDlpReadyReport model, CommonServices commonServices) :
      base(model, commonServices.CurrentTimeProvider, commonServices.FormatProvider)
    {
      _resourceProvider = commonServices.ResourceProvider;
      // Read once here, so a later change to the model's type is not seen.
      _reportTypeEnumValue = model.ReportType;
    }

    public string ReportType
    {
      get
      {
        // Translated again on every read.
        var reportType = _reportTypeEnumValue.GetLocalizedValue(_resourceProvider);

        return reportType;
      }
    }
  }
}
