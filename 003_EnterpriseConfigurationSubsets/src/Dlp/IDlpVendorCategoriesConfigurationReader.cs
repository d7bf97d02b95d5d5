/*
 * Reads the vendor category configuration and returns it as a global updateable category list
 * subset.
 */
using Enterprise.Configuration.Subsets.Dlp.Updates;

namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpVendorCategoriesConfigurationReader
    {
        IDlpGlobalUpdateableCategoryListSubset2 ReadConfiguration();
    }
}
