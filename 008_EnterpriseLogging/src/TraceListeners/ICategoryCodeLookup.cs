/*
 * Maps a category name to its short numeric code.
 */
namespace Enterprise.Logging.TraceListeners
{
    public interface ICategoryCodeLookup
    {
        short GetCategoryCode(string categoryName);
    }
}
