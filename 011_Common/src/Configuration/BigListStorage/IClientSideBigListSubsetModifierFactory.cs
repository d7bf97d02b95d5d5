/*
 * Creates an item modifier for a big-list subset type; the subset type must be a class that
 * implements IBigListSubset of the same item type.
 */
using Configuration.SecurityForExchange;

using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
    public interface IClientSideBigListSubsetModifierFactory
    {
        IBigListSubsetModifier<TBigListItem> Create<TBigListSubset, TBigListItem>()
            where TBigListSubset : class, IBigListSubset<TBigListItem>
            where TBigListItem : class, IIdentifiable;
    }
}
