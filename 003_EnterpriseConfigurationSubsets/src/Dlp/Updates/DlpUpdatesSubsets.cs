namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IDlpDisabledSubcategoryListSubset : IItemsSubset<System.Guid> { }
    public interface IDlpSdfCentralizedCategoryListSubset : IItemsSubset<IDlpSdfCategory> { }
    public interface IDlpQuoteFingerprintingCentralizedCategoryListSubset : IItemsSubset<IDlpQuoteFingerprintingCategory> { }
    public interface IDlpTemplateFingerprintingCentralizedCategoryListSubset : IItemsSubset<IDlpTemplateFingerprintingCategory> { }
    public interface IDlpUpdateableCategoryDescription
    {
        string LocaleId { get; set; }
        string Name { get; set; }
        string ShortDescription { get; set; }
        string FullDescription { get; set; }
    }
}
