/*
 * Deletes reports by id after the user confirms, then reloads subsets and tells the user how many
 * were removed. DeleteReports asks for confirmation with No as the default button. Only if the
 * user accepts does DeleteReportsInBackground run a tracked operation, which calls the deleter,
 * reloads subsets and returns a success notification as its result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;

using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Statistics.Reports;
using Enterprise.Ui.Mmc.InputServices;
using Enterprise.Ui.Mmc.Presentation.AsyncOperations;

namespace Enterprise.Ui.Mmc.Presentation.Model
{
    public sealed class ReportsDeleter
    {
		private readonly IReportDeleter _reportDeleter;
		private readonly IUserNotifier _userNotifier;
		private readonly ITrackableAsyncOperationPerformer _asyncOperationPerformer;
		private readonly IConfirmationRequester _confirmationRequester;
		private readonly IResourceProvider _resourceProvider;
		/// <summary>
		/// Runs after a successful delete and is skipped when Delete throws.
		/// </summary>
		private readonly Action _reloadSubsets;

		public ReportsDeleter(IReportDeleter reportDeleter, IUserNotifier userNotifier, ITrackableAsyncOperationPerformer asyncOperationPerformer, IConfirmationRequester confirmationRequester, IResourceProvider resourceProvider, Action reloadSubsets)
		{
			_reportDeleter = reportDeleter;
			_userNotifier = userNotifier;
			_asyncOperationPerformer = asyncOperationPerformer;
			_confirmationRequester = confirmationRequester;
			_resourceProvider = resourceProvider;
			_reloadSubsets = reloadSubsets;
		}

		public void DeleteReports(string[] reportIds)
		{
			// The count is formatted with the invariant culture, so 12 ids show as "12" in the
			// question whatever the UI culture is.
			_confirmationRequester.RequestConfirmation(_resourceProvider.GetString_Reports_ReportRemoveQuestionMessage(reportIds.Count().ToString(CultureInfo.InvariantCulture)), () => DeleteReportsInBackground(reportIds), ConfirmationDefaultMessageBoxButton.No);
		}
		
		private void DeleteReportsInBackground(IEnumerable<string> reportIds)
		{
			_asyncOperationPerformer.Execute(new AsyncOperation(
				_resourceProvider.GetString_Reports_ReportRemovingMessage(), 
				tracker => 
				   {
					   Action notifySuccessAction = () => NotifyUserReportsDeletedSuccessfully(reportIds);
						   
					   try
					   {
						   _reportDeleter.Delete(reportIds);
						   _reloadSubsets.Invoke();
					   }
					   catch (FaultException<HumanReadableException> ex)
					   {
						   // Rethrows the unwrapped HumanReadableException, so the operation gets
						   // the readable error instead of the fault wrapper, and no success
						   // action is returned in that case.
						   throw ex.Detail;
					  }
						   
					  return notifySuccessAction; 
				   } )
				{CancellationMode = OperationCancellationMode.Immediate });
		}
		
		void NotifyUserReportsDeletedSuccessfully(IEnumerable<string> reportIds)
		{
			_userNotifier.Inform(_resourceProvider.GetString_Reports_ReportRemovedMessage(reportIds.Count().ToString(CultureInfo.InvariantCulture)));
		}
	}
}
