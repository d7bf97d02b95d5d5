using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Enterprise.Configuration.Validation;

namespace Enterprise.Ui.Mmc.Presentation.ViewModel
{
    /// <summary>
    /// Edits an integer property of a subset within the bounds of its <see cref="IntRangeValidatorAttribute"/>; a
    /// property without one takes any integer.
    /// </summary>
    public class SubsetRangedIntValueViewModel<TSubset> : RangedValueViewModel where TSubset : class
    {
        private readonly PropertyInfo _property;
        private readonly int _minimum;
        private readonly int _maximum;
        private TSubset _source;

        public SubsetRangedIntValueViewModel(Expression<Func<TSubset, int>> property)
        {
            _property = (PropertyInfo)((MemberExpression)property.Body).Member;

            var range = _property.GetCustomAttributes(typeof(IntRangeValidatorAttribute), true)
                .Cast<IntRangeValidatorAttribute>()
                .FirstOrDefault();
            _minimum = range != null ? range.LowerBound : int.MinValue;
            _maximum = range != null ? range.UpperBound : int.MaxValue;
        }

        /// <summary>
        /// Points the view model at the subset whose property it edits.
        /// </summary>
        public void UpdatePropertySource(TSubset source)
        {
            _source = source;
            InvokePropertyChanged(() => Value);
        }

        public override int Value
        {
            get { return (int)_property.GetValue(_source, null); }
            set
            {
                // A value out of bounds is stored as the nearest bound.
                _property.SetValue(_source, Math.Max(_minimum, Math.Min(_maximum, value)), null);
                InvokePropertyChanged(() => Value);
            }
        }
    }
}
