namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
    /// <summary>
    /// A saved filter criterion: the field it filters and its operation and value(s), as text.
    /// </summary>
    public interface IFilterItemSettings
    {
        string FieldName { get; set; }

        string EnumerationFilterValue { get; set; }

        string FilterOperation { get; set; }

        string FilterValue { get; set; }

        string FilterSecondValue { get; set; }
    }
}
