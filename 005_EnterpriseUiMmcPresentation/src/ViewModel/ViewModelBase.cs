using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Base of the view models: tells bound views of changed properties and reports what is wrong with the
    /// edited data.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IValidable
    {
        /// <summary>
        /// The error text of a check that passed: no text.
        /// </summary>
        public static readonly string ValidationSucceeded = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// What is wrong with the view model's data; a view model without checks of its own is valid.
        /// </summary>
        public virtual ValidationResult ValidationInformation
        {
            get { return ValidationResult.Valid; }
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
        /// Raises <see cref="PropertyChanged"/> for all the properties at once.
        /// </summary>
        protected void OnPropertiesChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
