namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
    /// <summary>
    /// How a console filter compares a time field: within whole days from one date to another, or up to or from
    /// a day, that day included.
    /// </summary>
    public enum DateTimeFilterOperations
    {
        Range,
        Before,
        After
    }
}
