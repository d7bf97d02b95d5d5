/*
 * Uses the same generic constraints as the client-side factory, but returns the service-side
 * modifier, which also supports ReplaceContent with an acting user login.
 */
using Configuration.SecurityForExchange;

using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
    public interface IServiceSideBigListSubsetModifierFactory
    {
        IServiceSideBigListSubsetModifier<TBigListItem> Create<TBigListSubset, TBigListItem>()
            where TBigListSubset : class, IBigListSubset<TBigListItem>
            where TBigListItem : class, IIdentifiable;
    }
}
