namespace Enterprise.Ui.Mmc.Presentation.Controls.MetadataStoreFilters
{
    /// <summary>
    /// A field that the incidents can be filtered by, with the name shown for it; equal when both are.
    /// </summary>
    public sealed class FilterExpressionDescriptor
    {
        public FilterExpressionDescriptor(string fieldName, string expressionName)
        {
            FieldName = fieldName;
            ExpressionName = expressionName;
        }

        public string FieldName { get; private set; }

        public string ExpressionName { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as FilterExpressionDescriptor;
            return other != null && other.FieldName == FieldName && other.ExpressionName == ExpressionName;
        }

        public override int GetHashCode()
        {
            return (FieldName ?? string.Empty).GetHashCode() ^ (ExpressionName ?? string.Empty).GetHashCode();
        }
    }
}
