namespace Enterprise.Configuration.Subsets.Dlp
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IDlpKeywordsCategoryListSubset : IItemsSubset<IDlpKeywordsCategory> { }
    public interface IDlpSdfLocalCategoryListSubset { }
    public interface IDlpQuoteFingerprintingLocalCategoryListSubset { }
    public interface IDlpTemplateFingerprintingLocalCategoryListSubset { }
    public interface IDlpActiveDlpPdkProcessedCategoriesSubset { }
    public interface IDlpDatabaseConfiguration { }
}
