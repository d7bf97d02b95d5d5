namespace Enterprise.Scanning.Dlp
{
    /// <summary>
    /// The reactive events of the DLP service's fingerprint categories, template and quote ones, that the autotests
    /// wait for.
    /// </summary>
    public enum FingerprintCategoryEvents
    {
        FingerprintCategoryStartUpdating,
        CategoryApplicationFinished,
        CategoriesUpdated,
        DatabasesUpdated,
        SettingsApplied,
        QuoteCategoriesUpdated,
        QuoteDatabasesUpdated,
        QuoteSettingsWasApplied
    }
}
