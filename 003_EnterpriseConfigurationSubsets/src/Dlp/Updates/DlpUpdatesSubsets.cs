namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IDlpDisabledSubcategoryListSubset { }
    public interface IDlpSdfCentralizedCategoryListSubset { }
    public interface IDlpQuoteFingerprintingCentralizedCategoryListSubset { }
    public interface IDlpTemplateFingerprintingCentralizedCategoryListSubset { }
    public interface IDlpUpdateableCategoryDescription { }
}
