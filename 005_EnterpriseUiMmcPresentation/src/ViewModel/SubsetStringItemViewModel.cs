using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Edits a string property of a subset; the subset's validator tells what is wrong with it.
    /// </summary>
    public class SubsetStringItemViewModel<TSubset> : ViewModelBase where TSubset : class
    {
        private readonly PropertyInfo _property;
        private readonly ISubsetValidator _validator;
        private TSubset _source;

        public SubsetStringItemViewModel(Expression<Func<TSubset, string>> property, ISubsetValidator validator)
        {
            _property = (PropertyInfo)((MemberExpression)property.Body).Member;
            _validator = validator;
        }

        /// <summary>
        /// Points the view model at the subset whose property it edits.
        /// </summary>
        public void UpdatePropertySource(TSubset source)
        {
            _source = source;
            InvokePropertyChanged(() => Value);
        }

        public string Value
        {
            get { return (string)_property.GetValue(_source, null); }
            set
            {
                _property.SetValue(_source, value, null);
                InvokePropertyChanged(() => Value);
            }
        }

        public override ValidationResult ValidationInformation
        {
            get { return new ValidationResult(_validator.Validate(_source).Select(result => result.Message).ToArray()); }
        }
    }
}
