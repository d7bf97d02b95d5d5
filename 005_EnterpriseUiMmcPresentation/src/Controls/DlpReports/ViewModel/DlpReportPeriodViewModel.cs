using System;
using System.Windows;
using Enterprise.Common;
using Enterprise.Configuration.Subsets.Dlp.Reports;
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;
using static Enterprise.Ui.Mmc.Presentation.Validation.ReportPeriodValidator;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpReports.ViewModel
{
	/// <summary>
	/// View model for ReportPeriodControl.xaml
	/// </summary>
	public class DlpReportPeriodViewModel : ViewModelBase
	{
		private readonly IValidator<ReportPeriod> _reportPeriodValidator;

		/// <summary>
		/// Whether selecting report period is needed
		/// </summary>
		public bool IsReportPeriodNeeded { get; private set; }

		/// <summary>
		/// Report period start
		/// </summary>
		public DateTime FromDate {
			get { return _fromDate; }
			set 
			{
				_fromDate = value;
				// Both dates are checked together as one period, so a change to either end raises
				// notifications for both, letting the view re-run validation and refresh the error
				// shown on the other field.
				InvokePropertyChanged(() => FromDate);
				InvokePropertyChanged(() => ToDate);
			}
		}
		/// <summary>
		/// Report period end
		/// </summary>
		public DateTime ToDate
		{
			get { return _toDate; }
			set
			{
				_toDate = value;
				// Same as in FromDate: the other end's error state depends on this value, so both
				// properties are notified.
				InvokePropertyChanged(() => FromDate);
				InvokePropertyChanged(() => ToDate);
			}
		}

		private DateTime _fromDate;
		private DateTime _toDate;

		/// <summary>
		/// Creates new instance of the <see cref="DlpReportPeriodViewModel"/>
		/// </summary>
		/// <param name="reportPeriodValidator">Validator of the report period</param>
		/// <param name="isReportPeriodNeeded">Report period needed</param>
		/// <exception cref="ArgumentNullException">
		/// If <paramref name="reportPeriodValidator"/> is null
		/// </exception>
		public DlpReportPeriodViewModel(IValidator<ReportPeriod> reportPeriodValidator, bool isReportPeriodNeeded)
		{
			if (reportPeriodValidator == null) throw new ArgumentNullException("reportPeriodValidator");

			_reportPeriodValidator = reportPeriodValidator;
			IsReportPeriodNeeded = isReportPeriodNeeded;
			// Both ends start at the current moment, giving a zero-length period; whether that is
			// accepted is decided by the validator, not here.
			FromDate = DateTime.Now;
			ToDate = DateTime.Now;

			// Both properties share one error callback, so an invalid period reports the same
			// message on each date field until either is changed.
			AddValidatedProperty(() => FromDate, GetReportPeriodValidationErrorMessage);
			AddValidatedProperty(() => ToDate, GetReportPeriodValidationErrorMessage);
		}

		private string GetReportPeriodValidationErrorMessage()
		{
			// Only the first error is shown; a period with several problems surfaces one message
			// at a time.
			return _reportPeriodValidator.Validate(new ReportPeriod(FromDate, ToDate)).FirstError;
		}
	}
}
