/*
 * Adds a bulk ReplaceContent operation to the base modifier; it takes the full item array plus the
 * acting user's login.
 */
using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
    public interface IServiceSideBigListSubsetModifier<in TBigListItem> : IBigListSubsetModifier<TBigListItem>
        where TBigListItem : class,IIdentifiable
    {
        void ReplaceContent(TBigListItem[] items, string actingUserLogin);
    }
}
