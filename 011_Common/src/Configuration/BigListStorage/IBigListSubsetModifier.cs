/*
 * Item-level edits to a big-list subset: single and batch add, update by item, and single and
 * batch delete by string id; items must be IIdentifiable classes.
 */
using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
    public interface IBigListSubsetModifier<in TBigListItem>
        where TBigListItem : class,IIdentifiable
    {
        void Update(TBigListItem item);
        void Add(TBigListItem item);
        void AddRange(TBigListItem[] items);
        void Delete(string itemId);
        void DeleteRange(string[] idsToDelete);
    }
}
