namespace Enterprise.Configuration.Subsets.Ui.Mmc.Filters
{
    /// <summary>
    /// How a console filter compares a text field with its value.
    /// </summary>
    public enum TextFilterExpressionOperations
    {
        Is
    }
}
