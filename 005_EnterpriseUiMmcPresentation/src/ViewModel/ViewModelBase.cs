using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Base of the view models: tells bound views of changed properties.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the property that the expression reads, e.g.
        /// InvokePropertyChanged(() => Name).
        /// </summary>
        protected void InvokePropertyChanged<T>(Expression<Func<T>> property)
        {
            var memberExpression = (MemberExpression)property.Body;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
        }
    }
}
