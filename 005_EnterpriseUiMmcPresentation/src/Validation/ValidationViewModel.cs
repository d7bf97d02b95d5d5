using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Validation
{
    /// <summary>
    /// The validation state that a view shows beside the edited data: whether the last check passed and the
    /// text of its errors.
    /// </summary>
    public sealed class ValidationViewModel : ViewModelBase
    {
        private bool _isValidationSucceeded;
        private string _errorString;

        public ValidationViewModel(bool isValidationSucceeded)
        {
            _isValidationSucceeded = isValidationSucceeded;
            _errorString = ValidationSucceeded;
        }

        public bool IsValidationSucceeded
        {
            get { return _isValidationSucceeded; }
        }

        public bool HasValidationErrors
        {
            get { return !_isValidationSucceeded; }
        }

        /// <summary>
        /// The errors of the last check, a line each; empty when it passed.
        /// </summary>
        public string ErrorString
        {
            get { return _errorString; }
        }

        /// <summary>
        /// Takes the result of a new check of the edited data.
        /// </summary>
        public void Update(ValidationResult validationResult)
        {
            _isValidationSucceeded = validationResult.IsValid;
            _errorString = validationResult.IsValid ? ValidationSucceeded : validationResult.ErrorText;
            InvokePropertyChanged(() => IsValidationSucceeded);
            InvokePropertyChanged(() => HasValidationErrors);
            InvokePropertyChanged(() => ErrorString);
        }
    }
}
