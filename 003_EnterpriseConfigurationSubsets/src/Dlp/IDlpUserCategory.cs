/*
 * Adds a free-text comment to the base category, making it the parent of user-defined categories.
 */
namespace Enterprise.Configuration.Subsets.Dlp
{
    public interface IDlpUserCategory : IDlpCategory
    {
        string Comment { get; set; }
    }
}
