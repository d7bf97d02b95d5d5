 /*
  * Lets callers report an error with only a message and a suggestion. It builds an ErrorViewModel
  * with exception details hidden and passes it to the presenter's ReportError overload.
  */
 using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Controls
{
    public static class ErrorViewModelPresenterExtensions
    {
        public static void ReportError(this IErrorViewModelPresenter presenter, string message, string suggestion)
        {
            var viewModel = new ErrorViewModel {
                Message = message,
                SuggestedUserActions = suggestion,
                ShowExceptionDetails = false,
            };
            presenter.ReportError(viewModel);
        }
    }

}
