namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// An error shown to the user: what went wrong, what to do about it, and whether the exception's details are shown.
    /// </summary>
    public class ErrorViewModel : ViewModelBase
    {
        private string _message;
        private string _suggestedUserActions;
        private bool _showExceptionDetails = true;

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                InvokePropertyChanged(() => Message);
            }
        }

        public string SuggestedUserActions
        {
            get { return _suggestedUserActions; }
            set
            {
                _suggestedUserActions = value;
                InvokePropertyChanged(() => SuggestedUserActions);
            }
        }

        public bool ShowExceptionDetails
        {
            get { return _showExceptionDetails; }
            set
            {
                _showExceptionDetails = value;
                InvokePropertyChanged(() => ShowExceptionDetails);
            }
        }
    }
}
