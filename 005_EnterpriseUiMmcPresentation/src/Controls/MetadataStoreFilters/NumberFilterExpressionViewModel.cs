/*
 * Edits an equality criterion on a whole-number field from free text. The text is validated as an
 * Int32 in the current culture, and the raw text is what goes into settings.
 */
using System.Globalization;
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// A criterion on a whole-number field: the field is the number typed; text that is not a whole number is
    /// refused with the message given.
    /// </summary>
    public class NumberFilterExpressionViewModel : FilterExpressionViewModelBase
    {
        private string _value = string.Empty;

        public NumberFilterExpressionViewModel(string incorrectNumberMessage)
        {
            // NumberStyles.Integer permits surrounding whitespace and a leading sign. So " -12 "
            // passes, while "3.5", "1,000", the empty starting value and anything beyond Int32
            // range, such as 2147483648, fail.
            AddValidatedProperty(() => Value, () => int.TryParse(Value, NumberStyles.Integer, CultureInfo.CurrentCulture, out _), incorrectNumberMessage);
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                InvokePropertyChanged(() => Value);
            }
        }

        public override MetadataFilteringExpression CreateFilteringExpression()
        {
            // Expects Value to have passed validation; otherwise int.Parse throws.
            return new BinaryPredicate(FieldName, BinaryPredicateTypes.Equals, int.Parse(Value, NumberStyles.Integer, CultureInfo.CurrentCulture));
        }

        public override void SaveSettings(IFilterItemSettings settings)
        {
            settings.FieldName = FieldName;
            settings.FilterValue = Value;
        }

        public override void LoadSettings(IFilterItemSettings settings)
        {
            Value = settings.FilterValue;
        }
    }
}
