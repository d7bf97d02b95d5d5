/*
 * Lets code expecting a client-side modifier factory use the service-side factory directly.
 */
using Configuration.SecurityForExchange;
using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
	public sealed class ServiceSideToClientSideBigListSubsetModifierFactoryAdapter : IClientSideBigListSubsetModifierFactory
	{
		public ServiceSideToClientSideBigListSubsetModifierFactoryAdapter(IServiceSideBigListSubsetModifierFactory factory)
		{
			_factory = factory;
		}

		public IBigListSubsetModifier<TBigListItem> Create<TBigListSubset, TBigListItem>()
			where TBigListSubset : class, IBigListSubset<TBigListItem>
			where TBigListItem : class, IIdentifiable
		{
			// The service-side modifier is returned through its client-side interface. Change
			// notification and storage selection from the wrapped factory still apply.
			return _factory.Create<TBigListSubset, TBigListItem>();
		}

		private readonly IServiceSideBigListSubsetModifierFactory _factory;
	}
}
