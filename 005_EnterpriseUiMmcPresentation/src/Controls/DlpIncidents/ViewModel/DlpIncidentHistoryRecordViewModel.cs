/*
 * Wraps one incident history record for display. Header fills a localized template with the
 * record's author and its time, converted to local time and long-formatted with the shared format
 * provider. Body lets the record render itself with the resource provider, and Comment passes the
 * record's comment through unchanged.
 */
namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpIncidents.ViewModel
{
	using Enterprise.Common;
	using Enterprise.Common.Dlp;
	using Enterprise.Common.Localizing;
	using Enterprise.Common.Utilities;
	using Enterprise.Ui.Mmc.Presentation.ViewModel;

	public sealed class DlpIncidentHistoryRecordViewModel : ViewModelBase
	{
		readonly DlpIncidentHistoryRecordBase _model;
		readonly CommonServices _commonServices;

		public DlpIncidentHistoryRecordViewModel(DlpIncidentHistoryRecordBase model, CommonServices commonServices)
		{
			_model = model;
			_commonServices = commonServices;
		}

		public string Header
		{
			get
			{
				return EnterpriseResourcesStringsResourceProviderHelper.GetString_DlpIncidents_HistoryRecordHeader
					(_commonServices.ResourceProvider, TimeFormattingUtils.ToLongDateTime(_commonServices.CurrentTimeProvider.ToLocalTime(_model.DateTime), _commonServices.FormatProvider), _model.Author);
			}
		}

		public string Body
		{
			get { return _model.GetBody(_commonServices.ResourceProvider); }
		}

		public string Comment
		{
			get { return _model.Comment; }
		}
	}
}
