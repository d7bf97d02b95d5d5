/*
 * Edits one criterion over an enumeration-typed field. It offers every value of the given
 * enumeration type, keeps the chosen value and operation, and turns them into a single equality or
 * inequality predicate on the field. Settings round-trip through names: SaveSettings stores Value
 * and Operations by their ToString names, and LoadSettings parses them back with Enum.Parse.
 */
using System;
using System.Linq;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// A criterion on a field that takes the values of an enumeration: the field equals (or not) the chosen value.
    /// The chosen value starts as the enumeration's first, if it has any.
    /// </summary>
    public class EnumerationFilterExpressionViewModel : FilterExpressionViewModelBase
    {
        private readonly Type _enumType;
        private object _value;
        private EnumOperations _operations;

        public EnumerationFilterExpressionViewModel(Type enumType, bool operationsVisible)
        {
            _enumType = enumType;
            OperationsVisible = operationsVisible;
            // Enum.GetValues returns the constants sorted by underlying value, not in declaration
            // order. For an enum declared as B = 2, A = 1, the list is A, B, and Value starts at
            // A.
            Values = Enum.GetValues(enumType).Cast<object>().ToArray();
            _value = Values.FirstOrDefault();
        }

        public object[] Values { get; private set; }

        public bool OperationsVisible { get; private set; }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                InvokePropertyChanged(() => Value);
            }
        }

        public EnumOperations Operations
        {
            get { return _operations; }
            set
            {
                _operations = value;
                InvokePropertyChanged(() => Operations);
            }
        }

        public override MetadataFilteringExpression CreateFilteringExpression()
        {
            // Only NotEquals gives an inequality; every other Operations value maps to Equals.
            return new BinaryPredicate(FieldName, Operations == EnumOperations.NotEquals ? BinaryPredicateTypes.NotEquals : BinaryPredicateTypes.Equals, Value);
        }

        public override void SaveSettings(IFilterItemSettings settings)
        {
            settings.FieldName = FieldName;
            settings.EnumerationFilterValue = Value.ToString();
            settings.FilterOperation = Operations.ToString();
        }

        public override void LoadSettings(IFilterItemSettings settings)
        {
            Value = Enum.Parse(_enumType, settings.EnumerationFilterValue);
            // A missing operation loads as Equals. A present one must name an EnumOperations
            // member, or Enum.Parse throws.
            Operations = settings.FilterOperation == null ? EnumOperations.Equals : (EnumOperations)Enum.Parse(typeof(EnumOperations), settings.FilterOperation);
        }
    }
}
