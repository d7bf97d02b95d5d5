/*
 * Gives each derived view model its own ValidationViewModel, created in the constructor, and
 * derives ValidationInformation from it on every read: Valid when it reports no errors, otherwise
 * a new result carrying its ErrorString.
 */
using Enterprise.Configuration.Validation;
using Enterprise.Ui.Mmc.Presentation.ViewModel;

namespace Enterprise.Ui.Mmc.Presentation.Validation
{
    public abstract class ValidationViewModelBase : ViewModelBase
    {
        private readonly ValidationViewModel _validation;

        protected ValidationViewModelBase()
        {
            _validation = new ValidationViewModel(true);
        }

        public ValidationViewModel Validation
        {
            get { return _validation; }
        }

        public override ValidationResult ValidationInformation
        {
            get { return !Validation.HasValidationErrors ? ValidationResult.Valid : new ValidationResult(Validation.ErrorString); }
        }
    }
}
