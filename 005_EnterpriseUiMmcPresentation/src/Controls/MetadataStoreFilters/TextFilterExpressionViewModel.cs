/*
 * Edits a criterion on a text field. Value and the chosen operation become a predicate on
 * FieldName, and both are stored in settings, the operation by its enum name.
 */
using Enterprise.Backup.MetadataStore.MetadataFiltering;
using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Configuration.Subsets.Ui.Mmc.Filters;

namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// A criterion on a text field: the field is the text given.
    /// </summary>
    public class TextFilterExpressionViewModel : FilterExpressionViewModelBase
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _value = string.Empty;
        private TextFilterExpressionOperations _operations;

        public TextFilterExpressionViewModel(IResourceProvider resourceProvider, bool operationsVisible)
        {
            OperationsVisible = operationsVisible;
        }

        public bool OperationsVisible { get; private set; }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                InvokePropertyChanged(() => Value);
            }
        }

        public TextFilterExpressionOperations Operations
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
            // Only Is is translated, into an equality predicate with the text unchanged. Any other
            // Operations value throws InvalidEnumValueException, so each operation needs its own
            // case here.
            switch (Operations)
            {
                case TextFilterExpressionOperations.Is:
                    return new BinaryPredicate(FieldName, BinaryPredicateTypes.Equals, Value);
                default:
                    throw new InvalidEnumValueException(Operations);
            }
        }

        public override void SaveSettings(IFilterItemSettings settings)
        {
            settings.FieldName = FieldName;
            settings.FilterOperation = Operations.ToString();
            settings.FilterValue = Value;
        }

        public override void LoadSettings(IFilterItemSettings settings)
        {
            // Enum.Parse reads back the name SaveSettings wrote; FilterOperation must name a
            // TextFilterExpressionOperations member.
            Operations = (TextFilterExpressionOperations)System.Enum.Parse(typeof(TextFilterExpressionOperations), settings.FilterOperation);
            Value = settings.FilterValue;
        }
    }
}
