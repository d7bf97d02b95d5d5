using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Base of the view models: tells bound views of changed properties and reports what is wrong with the
    /// edited data.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IValidable, IDataErrorInfo
    {
        private readonly Dictionary<string, Func<string>> _propertyValidators = new Dictionary<string, Func<string>>();

        /// <summary>
        /// The error text of a check that passed: no text.
        /// </summary>
        public static readonly string ValidationSucceeded = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// What is wrong with the view model's data: the first error text of its checked properties; a view model
        /// without checks of its own is valid.
        /// </summary>
        public virtual ValidationResult ValidationInformation
        {
            get
            {
                string error = Error;
                return string.IsNullOrEmpty(error) ? ValidationResult.Valid : new ValidationResult(error);
            }
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the property that the expression reads, e.g.
        /// InvokePropertyChanged(() => Name).
        /// </summary>
        protected void InvokePropertyChanged<T>(Expression<Func<T>> property)
        {
            var memberExpression = (MemberExpression)property.Body;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
        }

        /// <summary>
        /// The error text of a property that a bound view shows; no text when it has no check or passes it.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Func<string> validate;
                return _propertyValidators.TryGetValue(columnName, out validate) ? validate() : ValidationSucceeded;
            }
        }

        /// <summary>
        /// The first error text of the checked properties; no text when all pass.
        /// </summary>
        public string Error
        {
            get { return _propertyValidators.Values.Select(validate => validate()).FirstOrDefault(error => !string.IsNullOrEmpty(error)) ?? ValidationSucceeded; }
        }

        /// <summary>
        /// True while all the checked properties pass their checks.
        /// </summary>
        public bool IsValidationSucceeded
        {
            get { return string.IsNullOrEmpty(Error); }
        }

        /// <summary>
        /// Checks the property that the expression reads with the given check whenever a bound view asks for
        /// its error text.
        /// </summary>
        protected void AddValidatedProperty<T>(Expression<Func<T>> property, Func<string> validate)
        {
            _propertyValidators[((MemberExpression)property.Body).Member.Name] = validate;
        }

        /// <summary>
        /// Checks the property that the expression reads with the given condition; the error text is
        /// <paramref name="errorMessage"/> while the condition does not hold.
        /// </summary>
        protected void AddValidatedProperty<T>(Expression<Func<T>> property, Func<bool> isValid, string errorMessage)
        {
            AddValidatedProperty(property, () => isValid() ? ValidationSucceeded : errorMessage);
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for all the properties at once.
        /// </summary>
        protected void OnPropertiesChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
